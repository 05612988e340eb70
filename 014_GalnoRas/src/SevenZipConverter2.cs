/*
 * Repacks the entries of a loaded ISO image into a new 7z archive written to the output stream. A
 * first pass adds every directory as a name ending in '/' with empty content. A second pass adds
 * each file's bytes, and only after that is the archive saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using SevenZip = Aspose.Zip.SevenZip;

internal sealed class SevenZipConverter2 : CompressionConverterBase<IsoArchiveDocument>
{
    public SevenZipConverter2(ConversionRequest transmitter)
        : base(transmitter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<IsoArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(
        IsoLoaderFactory.CanLoad, new FileType[]
            {
                CompressionFileType.SevenZ
            });

    protected override void WriteOutput(IsoArchiveDocument source, Stream stream, CancellationToken _ = default)
    {
        IsoArchiveDocument itemValue = source;

        using (SevenZip::SevenZipArchive destinationArchive = DocumentLoader2.CreateDefault7ZipArchive())
        {
            foreach (Aspose.Zip.Iso.IsoEntry entry in itemValue.GetDocument().Entries)
            {
                if (entry.IsDirectory)
                {
                    destinationArchive.CreateEntry(entry.Name + "/", Stream.Null);
                }
            }

            // This loop runs over every file entry, skipping directories. Each entry's content is
            // loaded fully into memory before it is added.
            foreach (Aspose.Zip.Iso.IsoEntry entry in itemValue.GetDocument().Entries)
            {
                if (entry.IsDirectory)
                {
                    continue;
                }
                // These buffers are not disposed in the loop, because Save, which runs after the
                // loop, still needs their content.
                MemoryStream ms = new MemoryStream();
                entry.Extract(ms);
                // Rewinds after Extract so the entry's content is read from its first byte.
                ms.Position = 0;
                destinationArchive.CreateEntry(entry.Name, ms);
            }

            // Save must run inside the using block, before the archive is disposed.
            destinationArchive.Save(stream);
        }
    }
}
