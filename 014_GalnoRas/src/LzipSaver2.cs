/*
 * Saves an XZ archive document as Lzip by extracting its content into memory and feeding that to a
 * new Lzip archive.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class LzipSaver2 : CompressionConverterBase<XzArchiveDocument>
{
    public LzipSaver2(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<XzArchiveDocument, CompressionConvertOptions>.CreateSourceTargetPairs(XzConverter2.CanLoad,
        new FileType[] { CompressionFileType.Lz });

    protected override void WriteOutput(XzArchiveDocument document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var d = document;

        using (var lzipArchive = DocumentLoader2.CreateLzipArchive())
        {
            var memoryStream = new System.IO.MemoryStream();
            try
            {
                d.GetDocument().Extract(memoryStream);

                // Rewound so the archive reads the extracted bytes from the start rather than from
                // where writing stopped.
                memoryStream.Position = 0;
                lzipArchive.SetSource(memoryStream);
                lzipArchive.Save(stream);

            }
            finally
            {
                // The memory stream is disposed after saving but before the using block disposes
                // the Lzip archive that was given it as source.
                memoryStream.Dispose();
            }
        }
    }
}
