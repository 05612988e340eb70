/// <summary>
/// Converts a source from the types ZFormatLoader.CanLoad lists into Zstandard. It extracts the
/// source document's content into a MemoryStream, rewinds it and hands it to a new ZstandardArchive
/// as source, then saves to the output. The whole content sits in memory during the call. Both the
/// archive and the stream are disposed when the method returns.
/// </summary>
internal sealed class ZstandardArchiveSaver : CompressionConverterBase<ZipArchiveWrapper>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo;

    static ZstandardArchiveSaver()
    {
        CanSaveTo = ConverterBase<ZipArchiveWrapper, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(ZFormatLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.CompressionFileType.Zst });
    }

    public ZstandardArchiveSaver(ConversionRequest request)
        : base(request)
    {
    }

    protected override void WriteOutput(ZipArchiveWrapper source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        using (Aspose.Zip.Zstandard.ZstandardArchive zstandardArchive = DocumentLoader2.CreateZstandardArchive())
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                source.GetDocument().Extract(memoryStream);
                // Extract leaves the position at the end, so the stream is rewound; without this
                // the archive would compress nothing.
                memoryStream.Position = 0L;
                zstandardArchive.SetSource(memoryStream);
                // The cast to ZstandardSaveOptions picks the Save overload that takes save options
                // while passing none.
                zstandardArchive.Save(output, (Aspose.Zip.Zstandard.ZstandardSaveOptions)null);
            }
        }
    }
}
