/// <summary>
/// Repackages a Bzip2 archive source as gzip. CanSaveTo pairs each type Bzip2Loader can load with
/// the Gz and Gzip targets. WriteOutput extracts the source into a memory buffer, rewinds it, sets
/// it as the gzip archive's source and saves the archive to the output stream.
/// </summary>
internal sealed class GzipSaver2 : CompressionConverterBase<Bzip2ArchiveSource>
{
	public GzipSaver2(ConversionRequest request)
		: base(request)
	{
	}
	public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<Bzip2ArchiveSource, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(
		Bzip2Loader.CanLoad,
		new GalnoRas.Conversion.FileTypes.FileType[]
		{
			GalnoRas.Conversion.FileTypes.CompressionFileType.Gz,
			GalnoRas.Conversion.FileTypes.CompressionFileType.Gzip
		});
	protected override void WriteOutput(Bzip2ArchiveSource source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default)
	{
		using (Aspose.Zip.Gzip.GzipArchive archive = DocumentLoader2.CreateGzipArchive())
		{
			using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
			{
				// The whole extracted content is held in memory before compression starts.
				source.GetDocument().Extract(buffer);
				// Rewinding is required; without it the archive would read from the end of the
				// buffer and get no data.
				buffer.Position = 0L;
				archive.SetSource(buffer);
				// Save runs inside both using blocks, so it must finish before the buffer and the
				// archive are disposed.
				archive.Save(output);
			}
		}
	}
}
