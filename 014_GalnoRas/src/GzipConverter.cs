/*
 * Saves a loaded LzipDocument as a gzip stream. CanSaveTo pairs every type LzipLoader can load
 * with the Gz and Gzip targets. WriteOutput copies the document's extracted content into memory
 * and hands it to a new gzip archive, which writes it to the output.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class GzipConverter : CompressionConverterBase<LzipDocument>
{
    public GzipConverter(ConversionRequest settings)
        : base(settings)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<LzipDocument, CompressionConvertOptions>.CreateSourceTargetPairs(LzipLoader.CanLoad,
        new FileType[]
        {
            CompressionFileType.Gz,
            CompressionFileType.Gzip
        });

    protected override void WriteOutput(LzipDocument document, Stream stream, CancellationToken cancellationToken = default)
    {
        var converter = document;
        using (var zip = DocumentLoader2.CreateGzipArchive())
        {
            var ms = new MemoryStream();
            try
            {
                converter.GetDocument().Extract(ms);
                // Extract leaves the memory stream positioned at the end of what it wrote, so
                // rewinding lets the archive read the content from the start.
                ms.Position = 0;
                zip.SetSource(ms);
                zip.Save(stream);
            }
            finally
            {
                // Disposed only after Save has finished, and also if extraction or saving throws.
                ms.Dispose();
            }
        }
    }
}
