/*
 * Converts sources to a UUE archive. The source document is extracted into memory, and that buffer
 * becomes the archive's source, which is then saved to the output stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Uue;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class UueCompressionConverter : CompressionConverterBase<UueArchiveSource>
{
    public UueCompressionConverter(ConversionRequest converter) : base(converter)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<UueArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(DjVuSource.CanLoad, new FileType[] { CompressionFileType.Uue });


    protected override void WriteOutput(UueArchiveSource value, Stream stream, CancellationToken c = default)
    {
        var document = value;
        using (var archive = DocumentLoader2.CreateUueArchive())
        {
            using (var memoryStream = new MemoryStream())
            {
                document.GetDocument().Extract(memoryStream);
                // Extraction leaves the position at the end; rewinding lets the archive read the
                // data from its start.
                memoryStream.Position = 0;
                archive.SetSource(memoryStream);
                archive.Save(stream);
            }
        }
    }
}
