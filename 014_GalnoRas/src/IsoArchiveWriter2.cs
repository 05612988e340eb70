/*
 * Writes an ISO image by rebuilding the loaded archive, entry by entry, into a new archive from
 * DocumentLoader2 and saving that to the output stream. Directory entries are created in a first
 * pass over the source entries and file entries in a second. As a result, every directory exists
 * in the new archive before any file is added.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Aspose.Zip.Iso;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// <see cref="IsoArchive"/> writer.
/// </summary>
internal sealed class IsoArchiveWriter2 : CompressionConverterBase<IsoArchiveDocument>
{
    public IsoArchiveWriter2(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<IsoArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(
            IsoLoaderFactory.CanLoad,
            new FileType[] { CompressionFileType.Iso });

    protected override void WriteOutput(IsoArchiveDocument document, Stream stream, CancellationToken token = default(CancellationToken))
    {
        var sourceDocument = document;

        // The rebuilt archive is disposed when the using block ends, after Save has written it.
        using (var clonedIsoArchive = DocumentLoader2.CreateIsoArchive())
        {
            foreach (var isoEntry in sourceDocument.GetDocument().Entries)
            {
                if (isoEntry.IsDirectory)
                {
                    clonedIsoArchive.CreateEntry(isoEntry.Name);
                }
            }

            // This loop runs over every file entry, skipping directories, and buffers each one whole in
            // memory before adding it.
            foreach (var isoEntry in sourceDocument.GetDocument().Entries)
            {
                if (isoEntry.IsDirectory)
                {
                    continue;
                }

                var memoryStream = new MemoryStream();
                isoEntry.Extract(memoryStream);
                // Rewinds after extraction so that CreateEntry reads the file from its first byte
                // rather than from the end.
                memoryStream.Position = 0;
                clonedIsoArchive.CreateEntry(isoEntry.Name, memoryStream);
            }

            clonedIsoArchive.Save(stream);
        }
    }
}
