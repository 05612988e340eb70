/*
 * Saves a loaded ZstandardArchiveSource as an xz stream. CanSaveTo pairs every type ZstLoader can
 * load with the Xz target. WriteOutput extracts the document's content into memory and lets a new
 * xz archive write it to the output.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class XzConverter : CompressionConverterBase<ZstandardArchiveSource>
{
    public XzConverter(ConversionRequest settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<ZstandardArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(ZstLoader.CanLoad,
        new FileType[] { CompressionFileType.Xz });

    protected override void WriteOutput(ZstandardArchiveSource document, Stream stream, CancellationToken cancellationToken = default)
    {
        var converter = document;
        using (var zip = DocumentLoader2.CreateXzArchive())
        {
            var ms = new MemoryStream();
            try
            {
                converter.GetDocument().Extract(ms);
                // Rewinds the buffer, which Extract left at its end, so the archive reads all of
                // it.
                ms.Position = 0;
                zip.SetSource(ms);
                zip.Save(stream);
            }
            finally
            {
                // Released after Save, or earlier if extraction or saving throws.
                ms.Dispose();
            }
        }
    }
}
