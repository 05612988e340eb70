/*
 * Produces bzip2 output from a UUE archive document. The document's content is extracted into
 * memory, and that buffer becomes the source of a new bzip2 archive, which is saved to the output
 * stream.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Zip.Bzip2;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class Bzip2Converter5 : CompressionConverterBase<UueArchiveSource>
{
    public Bzip2Converter5(ConversionRequest request)
        : base(request)
    {
    }

    /// <summary>
    /// Each source type in DjVuSource.CanLoad is paired with Bz2 as the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<UueArchiveSource, CompressionConvertOptions>.CreateSourceTargetPairs(DjVuSource.CanLoad, new FileType[] { CompressionFileType.Bz2 });

    /// <summary>
    /// Convert document
    /// </summary>
    /// <param name="document">Instance of UueArchiveSource</param>
    /// <param name="outputStream">Output Stream</param>
    /// <param name="cancellationToken">Cancellation Token</param>
    protected override void WriteOutput(UueArchiveSource document, Stream outputStream, CancellationToken cancellationToken = default)
    {
            using (var archive = DocumentLoader2.CreateBzip2Archive())
            {
                using (var stream = new MemoryStream())
                {
                    document.GetDocument().Extract(stream);
                    // Extraction leaves the position at the end, so rewinding lets the archive
                    // read the content from its first byte.
                    stream.Position = 0;
                    archive.SetSource(stream);
                    // The save runs inside the memory stream's using block, so the source stream
                    // is still open while the archive reads it.
                    archive.Save(outputStream, null as Bzip2SaveOptions);
                }
            } 
    }
}
