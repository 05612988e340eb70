/// <summary>
/// Converts a bzip2 source, from the types Bzip2Loader.CanLoad lists, into XZ. The whole
/// decompressed content is extracted into a MemoryStream, rewound, set as the XZ archive's source
/// and saved to the output. The content is therefore held fully in memory during the conversion.
/// </summary>
internal sealed class XzArchiveSaver2 : CompressionConverterBase<Bzip2ArchiveSource>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo;

    static XzArchiveSaver2()
    {
        CanSaveTo = ConverterBase<Bzip2ArchiveSource, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(Bzip2Loader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.CompressionFileType.Xz });
    }

    public XzArchiveSaver2(ConversionRequest request)
        : base(request)
    {
    }

    protected override void WriteOutput(Bzip2ArchiveSource source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        using (Aspose.Zip.Xz.XzArchive xzArchive = DocumentLoader2.CreateXzArchive())
        {
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                source.GetDocument().Extract(memoryStream);
                // Extract leaves the position at the end, so the stream is rewound; without this
                // the XZ archive would read no data.
                memoryStream.Position = 0L;
                xzArchive.SetSource(memoryStream);
                // Save must run inside the using block, because the MemoryStream set as its source
                // is disposed right after.
                xzArchive.Save(output);
            }
        }
    }
}
