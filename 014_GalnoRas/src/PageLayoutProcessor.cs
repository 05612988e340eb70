/*
 * Applies page size and margins from word-processing or PDF convert options to a Words document
 * during conversion. Process builds a PageMetrics from whichever options type matches, converting
 * inch values to pixels at the options' DPI. When both the size and all four margins come out as
 * zero, it returns the document untouched. Otherwise it casts to WordsDocumentWrapper, applies the
 * size, the margins or both through WordPageLayout, refits tables and shapes to the new page, and
 * flags the shapes as converted.
 */
using System.Threading;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class PageLayoutProcessor : ConversionHandler, IDocumentProcessor
{
    public PageLayoutProcessor()
    {
    }

    public IDocument Process(IDocument document, ConvertOptions options, CancellationToken token = default)
    {
        // Starts from an all-zero PageMetrics, which is what remains when the options are neither
        // word-processing nor PDF options, leading to the early return below.
        var metrics = new PageMetrics();

        var wordProcessingOptions = options as WordProcessingConvertOptions;
        if (wordProcessingOptions != null)
        {
            metrics = GetPageMetrics(wordProcessingOptions);
        }

        // PDF options are checked second, so if an options object matched both casts, the PDF
        // values would replace the word-processing ones.
        var pdfOptions = options as PdfConvertOptions;
        if (pdfOptions != null)
        {
            metrics = GetPageMetrics(pdfOptions);
        }

        // Size counts as absent only when both dimensions are zero; a zero width with a non-zero
        // height still triggers ApplyPixelSize.
        bool noPageSize = metrics.GetWidth() == 0d && metrics.GetHeight() == 0d;
        bool noMargins = metrics.GetMarginTop() == 0d && metrics.GetMarginBottom() == 0d
            && metrics.GetMarginLeft() == 0d && metrics.GetMarginRight() == 0d;
        // With nothing to apply, the document is returned before the cast, so non-Words documents
        // pass through here without error.
        if (noPageSize && noMargins)
        {
            return document;
        }

        // An explicit cast, which throws InvalidCastException if a document that is not a
        // WordsDocumentWrapper arrives with a size or margins set.
        var wordsDocument = (WordsDocumentWrapper)document;
        if (!noPageSize)
        {
            WordPageLayout.ApplyPixelSize(wordsDocument.GetDocument(), metrics.GetPixelWidth(), metrics.GetPixelHeight(), metrics.GetDpi());
        }

        if (!noMargins)
        {
            WordPageLayout.ApplyPixelMargins(wordsDocument.GetDocument(), metrics.GetMarginTop(), metrics.GetMarginBottom(),
                metrics.GetMarginLeft(), metrics.GetMarginRight(), metrics.GetDpi());
        }

        // Tables and shapes are refitted after the size and margin changes so they match the final
        // page; this runs whenever either one was applied.
        DocumentLayoutHelper.AutoFitTables(wordsDocument.GetDocument());
        DocumentLayoutHelper.ScaleShapesToPage(wordsDocument.GetDocument());
        wordsDocument.SetShapesConverted(true);
        return document;
    }

    /// <summary>
    /// For PageSize.Custom, the width and height come from PageWidth and PageHeight; otherwise they
    /// come from the PageSize value. Inch values are kept beside their pixel versions, and the
    /// margins are stored only as pixels.
    /// </summary>
    private static PageMetrics GetPageMetrics(WordProcessingConvertOptions options)
    {
        bool isCustom = options.PageSize == PageSize.Custom;
        double width = isCustom ? options.PageWidth : options.PageSize.GetWidth();
        double height = isCustom ? options.PageHeight : options.PageSize.GetHeight();
        int dpi = options.Dpi;

        return new PageMetrics(
            dpi,
            UnitConverter.InchToPixel(width, dpi),
            UnitConverter.InchToPixel(height, dpi),
            width,
            height,
            UnitConverter.InchToPixel(options.MarginTop, dpi),
            UnitConverter.InchToPixel(options.MarginBottom, dpi),
            UnitConverter.InchToPixel(options.MarginLeft, dpi),
            UnitConverter.InchToPixel(options.MarginRight, dpi));
    }

    /// <summary>
    /// Mirrors the word-processing overload field for field, reading the same properties from PDF
    /// options.
    /// </summary>
    private static PageMetrics GetPageMetrics(PdfConvertOptions options)
    {
        bool isCustom = options.PageSize == PageSize.Custom;
        double width = isCustom ? options.PageWidth : options.PageSize.GetWidth();
        double height = isCustom ? options.PageHeight : options.PageSize.GetHeight();
        int dpi = options.Dpi;

        return new PageMetrics(
            dpi,
            UnitConverter.InchToPixel(width, dpi),
            UnitConverter.InchToPixel(height, dpi),
            width,
            height,
            UnitConverter.InchToPixel(options.MarginTop, dpi),
            UnitConverter.InchToPixel(options.MarginBottom, dpi),
            UnitConverter.InchToPixel(options.MarginLeft, dpi),
            UnitConverter.InchToPixel(options.MarginRight, dpi));
    }

    private sealed partial class PageMetrics
    {
        private readonly int dpi;
        private readonly int pixelWidth;
        private readonly int pixelHeight;
        private readonly double width;
        private readonly double height;
        /// <summary>
        /// The margin fields receive pixel values from InchToPixel despite being doubles, and they
        /// are later passed to ApplyPixelMargins as pixels.
        /// </summary>
        private readonly double marginTop;
        private readonly double marginBottom;
        private readonly double marginLeft;
        private readonly double marginRight;

        /// <summary>
        /// Leaves every field at its default of zero.
        /// </summary>
        public PageMetrics()
        {
        }

        public PageMetrics(int dpi, int pixelWidth, int pixelHeight, double width, double height,
            double marginTop, double marginBottom, double marginLeft, double marginRight)
        {
            this.dpi = dpi;
            this.pixelWidth = pixelWidth;
            this.pixelHeight = pixelHeight;
            this.width = width;
            this.height = height;
            this.marginLeft = marginLeft;
            this.marginRight = marginRight;
            this.marginTop = marginTop;
            this.marginBottom = marginBottom;
        }
    }
}
