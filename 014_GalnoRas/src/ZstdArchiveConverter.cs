/// <summary>
/// Takes any type Bzip2Loader can load and writes it as a Zstandard file. The source is extracted
/// fully into a MemoryStream, rewound, set as the archive's only source and saved to output with
/// null options. The content stream stays open until Save returns, because both objects live in
/// nested using blocks.
/// </summary>
internal sealed class ZstdArchiveConverter : CompressionConverterBase<Bzip2ArchiveSource> {
    public ZstdArchiveConverter(ConversionRequest request) : base(request) {
    }

    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        CreateSourceTargetPairs(Bzip2Loader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.CompressionFileType.Zst });

    protected override void WriteOutput(Bzip2ArchiveSource source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default) {
        Bzip2ArchiveSource archiveSource = source;
        using (Aspose.Zip.Zstandard.ZstandardArchive archive = DocumentLoader2.CreateZstandardArchive()) {
            using (System.IO.MemoryStream content = new System.IO.MemoryStream()) {
                archiveSource.GetDocument().Extract(content);
                content.Position = 0;

                archive.SetSource(content);
                archive.Save(output, null);
            }
        }
    }
}
