/*
 * Converts archives that LhaLoaderFactory can load into Tar. WriteOutput builds a fresh tar
 * archive, copies every source entry into it under the same name, then saves it to the output
 * stream with the request's convert options.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Lha;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

sealed class TarConverter3
    : CompressionConverterBase<LhaArchiveSource>
{
    public TarConverter3(ConversionRequest request)
        : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<LhaArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(LhaLoaderFactory.CanLoad,
            new FileType[] { CompressionFileType.Tar });

    protected override void WriteOutput(LhaArchiveSource document, Stream stream,
        CancellationToken cancellationToken = default)
    {
        var doc = document;
        using (var archive = DocumentLoader2.CreateTarArchive())
        {
            foreach (LhaArchiveEntry entry in doc.GetDocument().Entries)
            {
                // Each entry is extracted into its own memory stream, which the tar archive
                // receives as that entry's content.
                var tempStream = new MemoryStream();
                entry.Extract(tempStream);
                archive.CreateEntry(entry.Name, tempStream);
            }
            // Saving happens inside the using block, while the archive and its entry streams are
            // still alive.
            TarArchiveSaveExtensions.SaveTarArchive(archive, GetConvertOptions(), stream);
        }
    }
}
