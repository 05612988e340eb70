/// <summary>
/// Repackages a zip archive source as LZMA. CanSaveTo pairs each type ZFormatLoader can load with
/// the single Lzma target. WriteOutput extracts the source into a memory buffer, rewinds it, sets
/// it as the LZMA archive's source and saves the archive to the output stream.
/// </summary>
internal sealed class LzmaSaver3 : CompressionConverterBase<ZipArchiveWrapper>
{
	public LzmaSaver3(ConversionRequest request)
		: base(request)
	{
	}
	public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<ZipArchiveWrapper, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(
		ZFormatLoader.CanLoad,
		new GalnoRas.Conversion.FileTypes.FileType[]
		{
			GalnoRas.Conversion.FileTypes.CompressionFileType.Lzma
		});
	protected override void WriteOutput(ZipArchiveWrapper source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default)
	{
		using (Aspose.Zip.LZMA.LzmaArchive archive = DocumentLoader2.CreateLzmaArchive())
		{
			using (System.IO.MemoryStream buffer = new System.IO.MemoryStream())
			{
				// The full extracted content is held in memory before compression.
				source.GetDocument().Extract(buffer);
				// Rewinding is needed so the archive reads the buffer from its start rather than
				// from its end.
				buffer.Position = 0L;
				archive.SetSource(buffer);
				// Saving happens inside the using blocks, before the buffer and archive are
				// disposed.
				archive.Save(output);
			}
		}
	}
}
