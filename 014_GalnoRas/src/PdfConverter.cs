using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Converts documents loadable by <see cref = "MsgLoader"/> to <see cref = "PdfFileType.Pdf"/>
/// </summary>
internal sealed class PdfConverter : ConverterBase<MapiAttachmentSource, PdfConvertOptions>
{
    /// <summary>
    /// Initializes a new instance of the <see cref = "PdfConverter"/> class.
    /// </summary>
    /// <param name = "request">The conversion request.</param>
    public PdfConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Gets formats supported by this converter
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<MapiAttachmentSource, PdfConvertOptions>.CreateSourceTargetPairs(MsgLoader.CanLoad, new FileType[]{PdfFileType.Pdf});

    /// <summary>
    /// Only whole-document output is produced; a request for a single page is refused rather than
    /// being silently turned into a full document.
    /// </summary>
    protected override void WritePage(MapiAttachmentSource sourceDocument, Stream stream, int pageNumber, CancellationToken cancellation = default(CancellationToken))
    {
        // Callers that ask for one page of an attachment get this exception, so page-by-page
        // conversion must not be offered for this source.
        throw new System.NotSupportedException();
    }
}
