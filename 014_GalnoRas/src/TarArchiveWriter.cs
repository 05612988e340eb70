/*
 * Writes a TAR archive from the entries of a loaded archive source. File entries are extracted
 * into memory and added under their own names. Directory entries are added as empty entries under
 * a suffixed name. Saving goes through TarArchiveSaveExtensions with the current convert options,
 * and the TAR archive is disposed whether or not writing succeeds.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
internal sealed class TarArchiveWriter : CompressionConverterBase<ArchiveEntryExporter>
{
    public TarArchiveWriter(ConversionRequest request) : base(request)
    {
    }
    /// <summary>
    /// Source types come from IsoLoader.CanLoad, and each is paired with Tar.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<ArchiveEntryExporter, GalnoRas.Conversion.Options.Convert.CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.CompressionFileType.Tar
    });
    protected override void WriteOutput(ArchiveEntryExporter source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default)
    {
        Aspose.Zip.Tar.TarArchive tarArchive = DocumentLoader2.CreateTarArchive();
        try
        {
            foreach (Aspose.Zip.ArchiveEntry entry in source.GetDocument().Entries)
            {
                // File entries are buffered whole in memory before being added under the same
                // name.
                if (!entry.IsDirectory)
                {
                    System.IO.MemoryStream entryStream = new System.IO.MemoryStream();
                    entry.Extract(entryStream);
                    tarArchive.CreateEntry(entry.Name, entryStream);
                }
                else
                {
                    // Directories carry no data, so Stream.Null is used. The name gets the suffix
                    // returned by un.dgc before the entry is added.
                    tarArchive.CreateEntry(entry.Name + un.dgc(1061117492), System.IO.Stream.Null);
                }
            }
            // Saving happens once, after every entry has been added, and uses the current convert
            // options.
            TarArchiveSaveExtensions.SaveTarArchive(tarArchive, GetConvertOptions(), output);
        }
        finally
        {
            if (tarArchive != null)
            {
                tarArchive.Dispose();
            }
        }
    }
}
