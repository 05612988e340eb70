/// <summary>
/// Copies each entry of a loaded archive into a new ISO archive written to the output stream.
/// Directory entries become empty entries with a suffix from ResourceStrings appended to the name.
/// File entries are extracted into their own MemoryStream before being added. The archive is saved
/// with null options after the loop.
/// </summary>
internal sealed class IsoArchiveConverter : CompressionConverterBase<ArchiveEntryExporter> {
    public IsoArchiveConverter(ConversionRequest request) : base(request) {
    }

    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        CreateSourceTargetPairs(IsoLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.CompressionFileType.Iso });

    protected override void WriteOutput(ArchiveEntryExporter source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default) {
        ArchiveEntryExporter exporter = source;
        using (Aspose.Zip.Iso.IsoArchive archive = DocumentLoader2.CreateIsoArchive()) {
            foreach (Aspose.Zip.ArchiveEntry entry in exporter.GetDocument().Entries) {
                if (entry.IsDirectory) {
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), System.IO.Stream.Null);
                }
                else {
                    System.IO.MemoryStream content = new System.IO.MemoryStream();
                    entry.Extract(content);
                    // Writing leaves the MemoryStream position at its end. Rewinding lets
                    // CreateEntry read the extracted content from the start instead of seeing
                    // nothing.
                    content.Position = 0;
                    archive.CreateEntry(entry.Name, content);
                }
            }

            archive.Save(output, null);
        }
    }
}
