/*
 * Extracts the source document into memory and gives that buffer to a new LZMA archive, which is
 * then saved to the output stream.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class LzmaSaver : CompressionConverterBase<ZstandardArchiveSource>
{
    public LzmaSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<ZstandardArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(
            ZstLoader.CanLoad,
            new FileType[] { CompressionFileType.Lzma });

    protected override void WriteOutput(ZstandardArchiveSource document, Stream stream, CancellationToken cancellationToken = default)
    {
        var zst = document;

        using (var lzmaArchieve = DocumentLoader2.CreateLzmaArchive())
        {
            var tempStream = new MemoryStream();
            try
            {
                zst.GetDocument().Extract(tempStream);
                // Writing to the memory stream leaves its position at the end, so it is rewound
                // before the archive reads it.
                tempStream.Position = 0;
                lzmaArchieve.SetSource(tempStream);
                lzmaArchieve.Save(stream);
            }
            finally
            {
                // The buffer is disposed in finally, so this happens even when extraction or
                // saving throws, and only after Save has used it.
                tempStream.Dispose();
            }
        }
    }
}
