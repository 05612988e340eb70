/*
 * Re-saves a loaded Lzip document as Lzip by extracting its content into memory and handing that
 * buffer to a new Lzip archive as its source.
 */
using Aspose.Zip.Lzip;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Converts Compression files to Lzip format.
/// </summary>
internal sealed class LzipConverter3 : CompressionConverterBase<LzipDocument>
{
    public LzipConverter3(ConversionRequest owner)
        : base(owner)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo
        = CreateSourceTargetPairs(LzipLoader.CanLoad,
                                    new FileType[] { CompressionFileType.Lz });

    protected override void WriteOutput(LzipDocument document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        LzipDocument inputDocument = document;
        using (LzipArchive archive = DocumentLoader2.CreateLzipArchive())
        {
            using (MemoryStream memorystream = new MemoryStream())
            {
                inputDocument.GetDocument().Extract(memorystream);
                // Extraction leaves the position at the end of the buffer, so it is rewound to let
                // the archive read the bytes from the start. Save then runs inside the
                // memory-stream block, while the source is still open.
                memorystream.Position = 0;

                archive.SetSource(memorystream);
                archive.Save(outputStream);
            }
        }
    }
}
