/*
 * Recompresses an lzip document as LZMA: the lzip content is extracted into a memory stream, which
 * is rewound and set as the source of a new LZMA archive, and that archive is saved to the output
 * stream.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.IO;
using System.Threading;
using System.Collections.Generic;

internal sealed class LzmaSaver2 : CompressionConverterBase<LzipDocument>
{
    public LzmaSaver2(ConversionRequest request) : base(request) { }

    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<LzipDocument, CompressionConvertOptions>.CreateSourceTargetPairs(LzipLoader.CanLoad, new FileType[] { CompressionFileType.Lzma });

    /// <summary>
    /// Saves an LZMA archive to a stream.
    /// </summary>
    protected override void WriteOutput(LzipDocument archive, Stream stream, CancellationToken cancel = default)
    {
        var item = archive;
        using (var LZMAarchive = DocumentLoader2.CreateLzmaArchive())
        {
            using (var memory = new MemoryStream())
            {
                item.GetDocument().Extract(memory);
                // Rewound so the archive reads the extracted data from its start.
                memory.Position = 0;
                LZMAarchive.SetSource(memory);
                // Saving happens inside the memory stream's using block, because the source must
                // still be open when Save reads it.
                LZMAarchive.Save(stream);
            }
        }
    }
}
