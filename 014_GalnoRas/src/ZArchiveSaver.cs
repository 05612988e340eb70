/// <summary>
/// Repacks an archive loaded by LzmaLoader as a Z archive. The content is extracted into memory,
/// set as the source of a new Z archive, and saved to the output stream.
/// </summary>
internal sealed class ZArchiveSaver : CompressionConverterBase<LzmaArchiveConverter2>
{
    public ZArchiveSaver(ConversionRequest settings) : base(settings)
    {
    }

    public static readonly global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<LzmaArchiveConverter2, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(LzmaLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.CompressionFileType.Z
    });

    protected override void WriteOutput(LzmaArchiveConverter2 document, global::System.IO.Stream outputStream, global::System.Threading.CancellationToken token = default(global::System.Threading.CancellationToken))
    {
        LzmaArchiveConverter2 archive = document;
        // The Z archive and the buffer are disposed when the using blocks end. Because of this,
        // the save to the output must finish inside them.
        using (Aspose.Zip.Z.ZArchive zarchive = DocumentLoader2.CreateZArchive())
        {
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
            {
                archive.GetDocument().Extract(memoryStream);
                // The buffer is rewound so the Z archive reads the extracted data from its start,
                // not from the end where the extraction left it.
                memoryStream.Position = 0L;
                zarchive.SetSource(memoryStream);
                zarchive.Save(outputStream);
            }
        }
    }
}
