using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

internal sealed class CpioArchiveSaver : CompressionConverterBase<IsoArchiveDocument>
{
    public CpioArchiveSaver(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(
            IsoLoaderFactory.CanLoad,
            new FileType[] { CompressionFileType.Cpio }
        );

    /// <summary>
    /// Entries are stored in cpio OldAscii format.
    /// </summary>
    protected override void WriteOutput(IsoArchiveDocument source, System.IO.Stream output, CancellationToken token = default)
    {
        // Create a cpio archive from the iso file
        using (Aspose.Zip.Cpio.CpioArchive cpio = DocumentLoader2.CreateCpioArchive())
        {
            // Add current folder (and its sub-folders and files) in cpio archive
            // Add the directories first
            foreach (Aspose.Zip.Iso.IsoEntry entry in source.GetDocument().Entries)
            {
                // Directory entries get the resource suffix and empty content, and they are added
                // before any file entries.
                if (entry.IsDirectory)
                {
                    // Add an entry for directory
                    cpio.CreateEntry(entry.Name + ResourceStrings.dgc(1061117492), System.IO.Stream.Null);
                }
            }

            // Add the files
            foreach (Aspose.Zip.Iso.IsoEntry entry in source.GetDocument().Entries)
            {
                // Every file entry is extracted here in full into memory.
                if (entry.IsDirectory)
                {
                    continue;
                }
                MemoryStream stream = new MemoryStream();
                entry.Extract(stream);
                stream.Position = 0;
                cpio.CreateEntry(entry.Name, stream);
            }

            // Save the cpio archive
            cpio.Save(output, Aspose.Zip.Cpio.CpioFormat.OldAscii);
        }
    }
}
