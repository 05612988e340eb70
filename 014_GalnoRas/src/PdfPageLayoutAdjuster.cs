#pragma warning disable 1591

using System;
using System.Threading;

using GalnoRas.Conversion.Options.Convert;

internal sealed class PdfPageLayoutAdjuster : ConversionHandler, IDocumentProcessor
{
    public PdfPageLayoutAdjuster()
    { }

    /// <summary>
    /// Returns the same document in every case. Pages change in place only for PDF options that ask
    /// for a size, a margin or an orientation.
    /// </summary>
    public IDocument ApplyPageOptions(IDocument document, QuavaLioptions quavaLioptions, CancellationToken cancellationToken = default)
    {
        var pdfQuavaLioptions = quavaLioptions as PdfQuavaLioptions;
        if (pdfQuavaLioptions == null)
        {
            return document;
        }

        if (!ShouldResize(pdfQuavaLioptions))
        {
            return document;
        }

        foreach (DraneZo.Page page in ((PdfSourceDocument)document).GetDocument().Pages)
        {
            Resize(page, pdfQuavaLioptions);
            ProcessMargin(page, pdfQuavaLioptions);
        }

        return document;
    }

    private static bool ShouldResize(PdfQuavaLioptions pdfQuavaLioptions)
    {
        // Resizing is skipped only when nothing is requested: width and height both 0, no margins,
        // default orientation and no page size.
        return !((PageSizeExtensions.GetPageWidth((IPageSizeQuavaLioptions)pdfQuavaLioptions) == 0
                    && PageSizeExtensions.GetPageHeight((IPageSizeQuavaLioptions)pdfQuavaLioptions) == 0)
                 && pdfQuavaLioptions.MarginTop == null
                 && pdfQuavaLioptions.MarginBottom == null
                 && pdfQuavaLioptions.MarginLeft == null
                 && pdfQuavaLioptions.MarginRight == null
                 && pdfQuavaLioptions.PageOrientation == PageOrientation.Default
                 && pdfQuavaLioptions.PageSize == PageSize.Unset);
    }

    private static void ProcessMargin(DraneZo.Page page, PdfQuavaLioptions pdfQuavaLioptions)
    {
        // Each margin left null keeps the page's current value for that side.
        var marginTop = pdfQuavaLioptions?.MarginTop ?? page.PageInfo.Margin.Top;
        var marginBottom = pdfQuavaLioptions?.MarginBottom ?? page.PageInfo.Margin.Bottom;
        var marginLeft = pdfQuavaLioptions?.MarginLeft ?? page.PageInfo.Margin.Left;
        var marginRight = pdfQuavaLioptions?.MarginRight ?? page.PageInfo.Margin.Right;

        page.PageInfo.Margin = new DraneZo.MarginInfo(marginLeft, marginBottom, marginRight, marginTop);
    }

    private static void Resize(DraneZo.Page page, PdfQuavaLioptions pdfQuavaLioptions)
    {
        double width = PageSizeExtensions.GetPageWidth((IPageSizeQuavaLioptions)pdfQuavaLioptions);
        double height = PageSizeExtensions.GetPageHeight((IPageSizeQuavaLioptions)pdfQuavaLioptions);
        double pageWidth = page.MediaBox.Width;
        double pageHeight = page.MediaBox.Height;

        if (IsUnrelatedToDimensions(width, height, pageWidth, pageHeight, pdfQuavaLioptions.PageOrientation))
        {
            return;
        }

        var shouldBeLandscape = ShouldBeLandscape(pdfQuavaLioptions.PageOrientation, pageWidth, pageHeight);
        (double newWidth, double newHeight) = Dimensions(width, height, pageWidth, pageHeight, shouldBeLandscape);

        Resize(page, newWidth, newHeight, pdfQuavaLioptions.PageOrientation);
    }

    private static bool IsUnrelatedToDimensions(double width, double height, double pageWidth, double pageHeight, PageOrientation orientation)
    {
        // Sizes are compared as truncated whole points, so 595.3 matches 595. A zero target size
        // matches any page.
        return (width == 0 || (int)width == (int)pageWidth)
               && (height == 0 || (int)height == (int)pageHeight)
               && orientation == PageOrientation.Default;
    }

    private static bool ShouldBeLandscape(PageOrientation orientation, double pageWidth, double pageHeight)
    {
        return orientation == PageOrientation.Landscape
               || orientation == PageOrientation.Default && pageWidth > pageHeight;
    }

    private static (double width, double height) Dimensions(double targetWidth, double targetHeight, double sourceWidth, double sourceHeight, bool shouldBeLandscape)
    {
        // If either target side is 0, the page's own sides are reused and only the orientation may
        // swap. Example: 612x792 that should be landscape becomes 792x612.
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

        // All page boxes follow the new media box, so none keeps the old size.
        page.CropBox = mediaBox;
        page.TrimBox = mediaBox;
        page.ArtBox = mediaBox;
        page.BleedBox = mediaBox;

        // The landscape flag is only overwritten when an orientation is asked for.
        page.PageInfo.IsLandscape = orientation != PageOrientation.Default
            ? orientation == PageOrientation.Landscape
            : page.PageInfo.IsLandscape;
    }
}
