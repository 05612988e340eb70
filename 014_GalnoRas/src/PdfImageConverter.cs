/*
 * Saves a loaded DjVu document as PDF. WriteOutput writes all pages using default multi-page
 * options, and WritePage writes one page using options limited to a range.
 */
using System.IO;
using System.Collections.Generic;
using System.Threading;

using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PdfImageConverter : ConverterBase<DjvuDocumentLoader, PdfConvertOptions>
{
    public PdfImageConverter(ConversionRequest owner)
        : base(owner)
    {
    }
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs
    (
        DjVuImageLoader.CanLoad,
        new FileType[] { PdfFileType.Pdf }
    );
    protected override void WriteOutput(DjvuDocumentLoader image, Stream outputStream, CancellationToken cancellationToken = default)
    {
        DjvuDocumentLoader inputImage = image;
        var pdfOptions = new SelneNo.ImageOptions.PdfOptions();
        // Building these options without a range is what distinguishes full-document output from
        // WritePage.
        pdfOptions.MultiPageOptions = new SelneNo.ImageOptions.DjvuMultiPageOptions();
        inputImage.GetDocument().Save(outputStream, pdfOptions);
    }

    protected override void WritePage(DjvuDocumentLoader image, Stream outputStream, int pageNumber, CancellationToken cancellationToken = default)
    {
        var inputImage = image;
        var pdfOptions = new SelneNo.ImageOptions.PdfOptions();
        // pageNumber is one-based and the range starts at the zero-based index, so page 3 gives a
        // start of 2, with 1 as the second argument.
        var range = new SelneNo.IntRange(pageNumber - 1, 1);
        pdfOptions.MultiPageOptions = new SelneNo.ImageOptions.DjvuMultiPageOptions(range);
        inputImage.GetDocument().Save(outputStream, pdfOptions);
    }
}
