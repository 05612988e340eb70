/*
 * Turns a loaded ZipArchiveWrapper into bzip2 output. The document's extracted bytes are buffered
 * in memory and then handed to a bzip2 archive, which writes them to the target stream. CanSaveTo
 * is built from the types ZFormatLoader.CanLoad lists and the single Bz2 target.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class Bzip2Converter4 : CompressionConverterBase<ZipArchiveWrapper>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ZipArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(ZFormatLoader.CanLoad, new FileType[] { CompressionFileType.Bz2 });

    public Bzip2Converter4(ConversionRequest request) : base(request)
    {
    }

    protected override void WriteOutput(ZipArchiveWrapper convertible, Stream converted, CancellationToken ct = default)
    {
        var context = convertible;
        using (var innerconvert = DocumentLoader2.CreateBzip2Archive())
        {
            using (var ms = new MemoryStream())
            {
                context.GetDocument().Extract(ms);
                // Extract leaves the buffer positioned at its end, so the position is reset to let
                // the archive read the extracted bytes from the start.
                ms.Position = 0;
                innerconvert.SetSource(ms);
                innerconvert.Save(converted);
            }
        }
    }
}
