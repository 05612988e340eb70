/*
 * Repacks a 7z document into a tar archive. Each file entry is read fully into memory and added
 * under its own name. Each directory entry becomes an empty entry whose name gets a
 * resource-string suffix. The archive is then saved to the output using the converter's convert
 * options.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.SevenZip;
using Aspose.Zip.Tar;
using GalnoRas.Conversion.FileTypes;

internal sealed class SevenZipToTarConverter : CompressionConverterBase<SevenZipDocument>
{
    public SevenZipToTarConverter(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        SevenZipLoader.CanLoad,
        new FileType[] { CompressionFileType.Tar });

    protected override void WriteOutput(SevenZipDocument document, Stream output, CancellationToken cancellationToken = default)
    {
        using (TarArchive archive = DocumentLoader2.CreateTarArchive())
        {
            foreach (SevenZipArchiveEntry entry in document.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    using (Stream entryStream = entry.Open(null))
                    {
                        // The bytes are copied into a separate memory stream because the entry
                        // stream is disposed when this block ends, while the tar archive is saved
                        // only after the loop.
                        var content = new MemoryStream(ReadAllBytes(entryStream));
                        archive.CreateEntry(entry.Name, content, null);
                    }
                }
                else
                {
                    // Stream.Null gives directory entries no content.
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), Stream.Null, null);
                }
            }
            TarArchiveSaveExtensions.SaveTarArchive(archive, GetConvertOptions(), output);
        }
    }
}
