/// <summary>
/// Repacks the entries of a loaded 7-Zip document into a CPIO archive written to the output stream.
/// Directories become empty entries whose name gets a suffix from ResourceStrings. Each file entry
/// is read in full into memory before it is added. The archive is saved in the old ASCII CPIO
/// format once every entry is in place.
/// </summary>
internal sealed class CpioArchiveConverter : CompressionConverterBase<SevenZipDocument> {
    public CpioArchiveConverter(ConversionRequest request) : base(request) {
    }

    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo =
        CreateSourceTargetPairs(SevenZipLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[] { GalnoRas.Conversion.FileTypes.CompressionFileType.Cpio });

    protected override void WriteOutput(SevenZipDocument source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default) {
        using (Aspose.Zip.Cpio.CpioArchive archive = DocumentLoader2.CreateCpioArchive()) {
            foreach (Aspose.Zip.SevenZip.SevenZipArchiveEntry entry in source.GetDocument().Entries) {
                if (entry.IsDirectory) {
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), System.IO.Stream.Null);
                    continue;
                }

                using (System.IO.Stream entryStream = entry.Open()) {
                    // A MemoryStream built over a byte array starts at position 0, so CreateEntry
                    // receives the entry's content from its first byte.
                    System.IO.MemoryStream content = new System.IO.MemoryStream(ReadAllBytes(entryStream));
                    archive.CreateEntry(entry.Name, content);
                }
            }

            archive.Save(output, Aspose.Zip.Cpio.CpioFormat.OldAscii);
        }
    }
}
