/*
 * Re-packs Zstandard sources as Lzip. The decompressed payload is extracted to memory and set as
 * the single source of a new Lzip archive.
 */
using System.IO;
using System.Collections.Generic;
using System.Threading;
using GalnoRas.Conversion.FileTypes;

internal sealed class LzipSaver : CompressionConverterBase<ZstandardArchiveSource>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>>
        CanSaveTo = CreateSourceTargetPairs(ZstLoader.CanLoad, new FileType[] { CompressionFileType.Lz });
    public LzipSaver(ConversionRequest prerequisites) : base(prerequisites) { }

    protected override void WriteOutput(ZstandardArchiveSource saveAs, Stream result, CancellationToken cancellationToken = new CancellationToken())
    {
        using (var lzipArchive = DocumentLoader2.CreateLzipArchive())
        {
            using (var stream = new MemoryStream())
            {
                saveAs.GetDocument().Extract(stream);
                // Rewinding is needed because writing into the memory stream leaves its position
                // at the end of the data.
                stream.Position = 0;
                lzipArchive.SetSource(stream);
                // Save runs while the memory stream is still open, because the archive reads its
                // source from it.
                lzipArchive.Save(result);
            }
        }
    }
}
