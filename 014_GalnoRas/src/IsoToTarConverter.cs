/*
 * Repacks an ISO archive as TAR. WriteOutput makes two passes over the ISO entries. The first adds
 * each directory as an empty entry whose name gets a suffix from ResourceStrings; the second
 * extracts files and adds them. As a result, all directory entries come before file entries. The
 * archive is then written to the output stream with the convert options.
 */
using Aspose.Zip.Tar;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class IsoToTarConverter : CompressionConverterBase<IsoArchiveDocument>
{
    public IsoToTarConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs each format in IsoLoaderFactory.CanLoad with TAR as the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<IsoArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(IsoLoaderFactory.CanLoad, new FileType[] { CompressionFileType.Tar });

    protected override void WriteOutput(IsoArchiveDocument document, Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        using (var archive = DocumentLoader2.CreateTarArchive())
        {
            foreach (var entry in document.GetDocument().Entries)
            {
                if (entry.IsDirectory)
                {
                    archive.CreateEntry(entry.Name + ResourceStrings.GetString(1061117492), Stream.Null, null);
                }
            }

            // Every file entry, skipping directories, is then extracted into memory and added under
            // its own name.
            foreach (var entry in document.GetDocument().Entries)
            {
                if (entry.IsDirectory)
                {
                    continue;
                }

                // Each file is buffered whole in memory before it is added to the archive.
                var stream = new MemoryStream();
                entry.Extract(stream);
                // Rewinds after Extract so the archive reads the file from its first byte.
                stream.Position = 0;
                archive.CreateEntry(entry.Name, stream);
            }
            TarArchiveSaveExtensions.SaveTarArchive(archive, this.GetConvertOptions(), outputStream);
        }
    }
}
