/*
 * Adjusts the pages of a PDF document to the page size, orientation and margins requested in PDF
 * convert options. ApplyPageOptions returns the document unchanged unless the options are PDF
 * options with at least one setting. Otherwise each page is resized and then has its margins
 * replaced. Resizing skips a page that already matches the requested size when orientation is
 * default. For other pages it chooses landscape or portrait, sets the size, and aligns the crop,
 * trim, art and bleed boxes with the new media box.
 */
#pragma warning disable 1591

using System;
using System.Threading;

using GalnoRas.Conversion.Options.Convert;

internal sealed class PdfPageLayoutAdjuster : ConversionHandler, IDocumentProcessor
{
    public PdfPageLayoutAdjuster()
    { }

    public IDocument ApplyPageOptions(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken = default)
    {
        var pdfConvertOptions = convertOptions as PdfConvertOptions;
        if (pdfConvertOptions == null)
        {
            return document;
        }

        if (!ShouldResize(pdfConvertOptions))
        {
            return document;
        }

        // The explicit cast requires a PdfSourceDocument; any other document type throws
        // InvalidCastException at this point.
        foreach (DraneZo.Page page in ((PdfSourceDocument)document).GetDocument().Pages)
        {
            Resize(page, pdfConvertOptions);
            ProcessMargin(page, pdfConvertOptions);
        }

        return document;
    }

    private static bool ShouldResize(PdfConvertOptions pdfConvertOptions)
    {
        // True when any of width, height, the four margins, orientation or page size is set. When
        // all of them are defaults, no page is touched.
        return !((PageSizeExtensions.GetPageWidth((IPageSizeConvertOptions)pdfConvertOptions) == 0
                    && PageSizeExtensions.GetPageHeight((IPageSizeConvertOptions)pdfConvertOptions) == 0)
                 && pdfConvertOptions.MarginTop == null
                 && pdfConvertOptions.MarginBottom == null
                 && pdfConvertOptions.MarginLeft == null
                 && pdfConvertOptions.MarginRight == null
                 && pdfConvertOptions.PageOrientation == PageOrientation.Default
                 && pdfConvertOptions.PageSize == PageSize.Unset);
    }

    private static void ProcessMargin(DraneZo.Page page, PdfConvertOptions pdfConvertOptions)
    {
        // Each side falls back to the page's current margin when its option is null, so setting
        // only MarginTop keeps the other three margins.
        var marginTop = pdfConvertOptions?.MarginTop ?? page.PageInfo.Margin.Top;
        var marginBottom = pdfConvertOptions?.MarginBottom ?? page.PageInfo.Margin.Bottom;
        var marginLeft = pdfConvertOptions?.MarginLeft ?? page.PageInfo.Margin.Left;
        var marginRight = pdfConvertOptions?.MarginRight ?? page.PageInfo.Margin.Right;

        // MarginInfo takes its values in the order left, bottom, right, top, which differs from
        // the top-first order of the reads above.
        page.PageInfo.Margin = new DraneZo.MarginInfo(marginLeft, marginBottom, marginRight, marginTop);
    }

    private static void Resize(DraneZo.Page page, PdfConvertOptions pdfConvertOptions)
    {
        double width = PageSizeExtensions.GetPageWidth((IPageSizeConvertOptions)pdfConvertOptions);
        double height = PageSizeExtensions.GetPageHeight((IPageSizeConvertOptions)pdfConvertOptions);
        double pageWidth = page.MediaBox.Width;
        double pageHeight = page.MediaBox.Height;

        // Example: options width 595, height 0, a page of 595.3 x 841.9 and default orientation.
        // The truncated widths match and the height is unset, so the page is left as it is.
        if (IsUnrelatedToDimensions(width, height, pageWidth, pageHeight, pdfConvertOptions.PageOrientation))
        {
            return;
        }

        // With default orientation the page keeps its current shape, so an 842 x 595 page counts
        // as landscape.
        var shouldBeLandscape = ShouldBeLandscape(pdfConvertOptions.PageOrientation, pageWidth, pageHeight);
        (double newWidth, double newHeight) = Dimensions(width, height, pageWidth, pageHeight, shouldBeLandscape);

        Resize(page, newWidth, newHeight, pdfConvertOptions.PageOrientation);
    }

    private static bool IsUnrelatedToDimensions(double width, double height, double pageWidth, double pageHeight, PageOrientation orientation)
    {
        return (width == 0 || (int)width == (int)pageWidth)
               && (height == 0 || (int)height == (int)pageHeight)
               && orientation == PageOrientation.Default;
    }

    private static bool ShouldBeLandscape(PageOrientation orientation, double pageWidth, double pageHeight)
    {
        // && binds tighter than ||, so default orientation gives landscape only when the page is
        // wider than it is tall. Portrait always gives false.
        return orientation == PageOrientation.Landscape
               || orientation == PageOrientation.Default && pageWidth > pageHeight;
    }

    private static (double width, double height) Dimensions(double targetWidth, double targetHeight, double sourceWidth, double sourceHeight, bool shouldBeLandscape)
    {
        // When either target side is zero, the page's own sides are reused and only swapped to
        // suit the orientation. For example, a 595 x 842 source with landscape wanted gives 842 x
        // 595.
        if (targetWidth == 0 || targetHeight == 0)
        {
            return shouldBeLandscape
                       ? (Math.Max(sourceWidth, sourceHeight),  Math.Min(sourceWidth, sourceHeight))
                       : (Math.Min(sourceWidth, sourceHeight),  Math.Max(sourceWidth, sourceHeight));
        }
        else
        {
            return shouldBeLandscape
                       ? (Math.Max(targetWidth, targetHeight),  Math.Min(targetWidth, targetHeight))
                       : (Math.Min(targetWidth, targetHeight),  Math.Max(targetWidth, targetHeight));
        }
    }

    private static void Resize(DraneZo.Page page, double width, double height, PageOrientation orientation)
    {
        page.SetPageSize(width, height);

        DraneZo.Rectangle mediaBox = page.MediaBox;

        // All four boxes are set to the new media box, so none of them keeps the old page bounds.
        page.CropBox = mediaBox;
        page.TrimBox = mediaBox;
        page.ArtBox = mediaBox;
        page.BleedBox = mediaBox;

        // Default orientation leaves IsLandscape as it was; any other orientation sets it from the
        // request.
        page.PageInfo.IsLandscape = orientation != PageOrientation.Default
            ? orientation == PageOrientation.Landscape
            : page.PageInfo.IsLandscape;
    }
}
