using Archive = Aspose.Zip.Xz.XzArchive;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Recompresses a gzip source as xz. The payload is extracted into memory first, so the whole
/// uncompressed content is held in RAM.
/// </summary>
internal sealed class XzArchiveSaver : CompressionConverterBase<GzipArchiveWrapper>
{
    public XzArchiveSaver(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<GzipArchiveWrapper, CompressionConvertOptions>.CreateSourceTargetPairs(
            GzipArchiveLoader.CanLoad,
            new[]
            {
                CompressionFileType.Xz
            });

    protected override void WriteOutput(GzipArchiveWrapper document, Stream outputStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        using (Archive archive = DocumentLoader2.CreateXzArchive())
        {
            using (var extracted = new MemoryStream())
            {
                document.GetDocument().Extract(extracted);
                // Rewind so the xz archive reads the extracted data from its start.
                extracted.Position = 0;
                archive.SetSource(extracted);
                archive.Save(outputStream);
            }
        }
    }
}
