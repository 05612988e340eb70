/// <summary>
/// Repacks a RAR archive, from the types RarConverter.CanLoad lists, into a TAR archive. The RAR
/// entries are walked in order, and each file entry is extracted whole into its own MemoryStream,
/// then added to the TAR under the same name. Directory entries become empty TAR entries whose
/// names get a suffix from the resource table. Once every entry is added, the archive is written to
/// the output with the current convert options.
/// </summary>
internal sealed class TarArchiveSaver : CompressionConverterBase<RarArchiveWrapper>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo;

    static TarArchiveSaver()
    {
        CanSaveTo = ConverterBase<RarArchiveWrapper, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(RarConverter.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[1] { GalnoRas.Conversion.FileTypes.CompressionFileType.Tar });
    }

    public TarArchiveSaver(ConversionRequest request)
        : base(request)
    {
    }

    protected override void WriteOutput(RarArchiveWrapper source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        using (Aspose.Zip.Tar.TarArchive tarArchive = DocumentLoader2.CreateTarArchive())
        {
            foreach (Aspose.Zip.Rar.RarArchiveEntry entry in source.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                    entry.Extract(memoryStream);
                    // Extract leaves the position at the end, so the stream is rewound; otherwise
                    // the TAR entry would read no bytes.
                    memoryStream.Position = 0;
                    tarArchive.CreateEntry(entry.Name, memoryStream);
                }
                else
                {
                    // A directory has no content, so Stream.Null supplies an empty body and the
                    // suffixed name marks the entry.
                    tarArchive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), System.IO.Stream.Null);
                }
            }

            TarArchiveSaveExtensions.SaveTarArchive(tarArchive, GetConvertOptions(), output);
        }
    }
}
