/*
 * Re-compresses any archive type in Bzip2Loader.CanLoad into bz2. The source content is extracted
 * into a memory buffer, which becomes the sole source of a new bzip2 archive saved to the output
 * stream.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class Bzip2Converter : CompressionConverterBase<Bzip2ArchiveSource>
{
    public Bzip2Converter(ConversionRequest transmitter)
        : base(transmitter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<Bzip2ArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(Bzip2Loader.CanLoad, new FileType[]
    {
        CompressionFileType.Bz2
    });

    protected override void WriteOutput(Bzip2ArchiveSource source, Stream stream, System.Threading.CancellationToken _ = default)
    {
        using (var destinationArchive = DocumentLoader2.CreateBzip2Archive())
        {
            using (var ms = new System.IO.MemoryStream())
            {
                source.GetDocument().Extract(ms);
                // Rewinds past the bytes Extract just wrote, so the new archive reads them from
                // the start.
                ms.Position = 0;
                destinationArchive.SetSource(ms);
                destinationArchive.Save(stream);
            }
        }
    }
}
