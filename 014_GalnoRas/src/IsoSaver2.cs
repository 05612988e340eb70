/*
 * Rewrites a CPIO archive as an ISO image: every entry is copied into a new ISO archive, which is
 * then saved to the output stream.
 */
using Aspose.Zip.Cpio;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class IsoSaver2 : CompressionConverterBase<CpioArchiveSource>
{
    public IsoSaver2(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<CpioArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(
            CpioLoaderFactory.CanLoad,
            new FileType[] { CompressionFileType.Iso });

    protected override void WriteOutput(CpioArchiveSource document, Stream stream, CancellationToken cancellationToken = default)
    {
        var cpio = document;

        using (var isoArchive = DocumentLoader2.CreateIsoArchive())
        {
            foreach (CpioEntry entry in cpio.GetDocument().Entries)
            {
                if (!entry.IsDirectory)
                {
                    // A file's data is extracted into its own memory stream, which is rewound to
                    // position 0 so that CreateEntry reads it from the start.
                    var entryStream = new MemoryStream();
                    entry.Extract(entryStream);
                    entryStream.Position = 0;
                    isoArchive.CreateEntry(entry.Name, entryStream);
                }
                else
                {
                    {
                        // Directories carry no data, so they get a trailing slash on the name and
                        // Stream.Null as the body.
                        isoArchive.CreateEntry(entry.Name + "/", Stream.Null);
                    }
                }
            }

            // Save runs once, after all entries have been added and before the using block
            // disposes the archive.
            isoArchive.Save(stream);
        }
    }
}
