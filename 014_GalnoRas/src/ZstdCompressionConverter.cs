/*
 * Converts sources to a Zstandard archive. The document's content is extracted into a memory
 * buffer, which becomes the archive's source and is then saved to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Zstandard;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ZstdCompressionConverter : CompressionConverterBase<LzipDocument>
{
    public ZstdCompressionConverter(ConversionRequest converter) : base(converter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<LzipDocument, CompressionConvertOptions>.CreateSourceTargetPairs(LzipLoader.CanLoad, new FileType[] { CompressionFileType.Zst });

    protected override void WriteOutput(LzipDocument value, Stream stream, CancellationToken c = default)
    {
        var document = value;
        using (var archive = DocumentLoader2.CreateZstandardArchive())
        {
            using (var memoryStream = new MemoryStream())
            {
                document.GetDocument().Extract(memoryStream);
                // Extraction leaves the position at the end of the buffer; resetting it to 0 lets
                // the archive read everything that was written.
                memoryStream.Position = 0;
                archive.SetSource(memoryStream);
                archive.Save(stream);
            }
        }
    }

}
