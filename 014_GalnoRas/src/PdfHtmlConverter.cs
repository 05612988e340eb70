/*
 * Renders a loaded web document to PDF. WriteOutput takes a PDF/UA-1 path when PdfFormat asks for
 * it and otherwise uses SaveToStreamBase. SaveToStreamBase builds HTML rendering options from the
 * convert options (margins, orientation, page size) and from the web load options (custom CSS,
 * scale-to-page flags), then renders straight into the output stream. Requests for a single page
 * are refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed partial class PdfHtmlConverter : ConverterBase<WebDocumentLoader2, PdfConvertOptions>
{
    public PdfHtmlConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs each type WebLoader can load with PDF as the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(WebLoader.CanLoad, new FileType[] { PdfFileType.Pdf });

    protected override void WriteOutput(WebDocumentLoader2 document, Stream outputStream, CancellationToken cancellationToken = default)
    {
        var options = GetConvertOptions();
        // Any PdfFormat other than PdfUA_1 goes through SaveToStreamBase.
        if(options.PdfOptions.PdfFormat == PdfFormats.PdfUA_1)
            SaveToStreamAsPdfUA_1(document, outputStream, cancellationToken);
        else
            SaveToStreamBase(document, outputStream, cancellationToken);
    }
    /// <summary>
    /// Appends the CSS as a style element at the end of the body, so its rules come after the
    /// page's own styles; null or empty CSS leaves the document unchanged.
    /// </summary>
    private static void InsertCustomCSS(Aspose.Html.HTMLDocument document, string css)
    {
        if (string.IsNullOrEmpty(css))
            return;
        var style = document.CreateElement("style");
        style.TextContent = css;
        document.Body.AppendChild(style);
    }

    private void SaveToStreamBase(WebDocumentLoader2 document, Stream outputStream, CancellationToken cancellationToken)
    {
        // Null when the load options are not WebLoadOptions; the CSS and scaling steps below then
        // fall back to no CSS and no scaling.
        var webLoadOptions = document.GetLoadOptions() as WebLoadOptions;
        var pdfRenderingOptions = new Aspose.Html.Rendering.Pdf.PdfRenderingOptions();

        IPageMarginConvertOptions pageMarginOptions = GetConvertOptions();
        if (pageMarginOptions != null)
        {
            // Margins are converted from inches at 96 pixels per inch, the CSS pixel. The Margin
            // constructor takes them in left, top, right, bottom order, unlike the top-first order
            // used elsewhere.
            pdfRenderingOptions.PageSetup.AnyPage.Margin = new Aspose.Html.Drawing.Margin(
                UnitConverter.InchToPixel(pageMarginOptions.MarginLeft, 96),
                UnitConverter.InchToPixel(pageMarginOptions.MarginTop, 96),
                UnitConverter.InchToPixel(pageMarginOptions.MarginRight, 96),
                UnitConverter.InchToPixel(pageMarginOptions.MarginBottom, 96));
        }

        IPageOrientationConvertOptions pageOrientationOptions = GetConvertOptions();
        // Portrait is used unless the options say otherwise.
        var pageOrientation = pageOrientationOptions != null 
            ? pageOrientationOptions.PageOrientation 
            : PageOrientation.Portrait;

        // CSS is inserted before rendering so that it affects layout.
        InsertCustomCSS(document.GetDocument(), webLoadOptions != null ? webLoadOptions.CustomCssStyle : string.Empty);

        // Page size starts as A4 and can be overridden twice below. The page-size options are
        // checked last and win whenever their PageSize is not Unset.
        var pageWidth = UnitConverter.InchToPixel(PageSize.A4.GetWidth(), 96);
        var pageHeight = UnitConverter.InchToPixel(PageSize.A4.GetHeight(), 96);
        IDocumentLayoutOptions pageSizeOptions = GetConvertOptions();
        if (pageSizeOptions != null)
        {
            pageWidth = UnitConverter.InchToPixel(PageSizeExtensions.GetPageWidth(pageSizeOptions), 96);
            pageHeight = UnitConverter.InchToPixel(PageSizeExtensions.GetPageHeight(pageSizeOptions), 96);
        }
        IPageSizeConvertOptions pageSize = GetConvertOptions();

        if (pageSize != null && pageSize.PageSize != PageSize.Unset)
        {
            pageWidth = UnitConverter.InchToPixel(PageSizeExtensions.GetPageWidth(pageSize), 96);
            pageHeight = UnitConverter.InchToPixel(PageSizeExtensions.GetPageHeight(pageSize), 96);
        }

        // Landscape swaps the width and height instead of rotating the content, so an A4 page
        // becomes wider than it is tall.
        pdfRenderingOptions.PageSetup.AnyPage.Size =
            pageOrientation == PageOrientation.Landscape ?
            new Aspose.Html.Drawing.Size(pageHeight, pageWidth) :
            new Aspose.Html.Drawing.Size(pageWidth, pageHeight);

        // Flags are reset to None first so that only the scale options requested in the web load
        // options are OR-ed in.
        pdfRenderingOptions.PageSetup.PageLayoutOptions = Aspose.Html.Rendering.PageLayoutOptions.None;

        if (webLoadOptions != null && webLoadOptions.PageLayoutOptions.HasFlag(GalnoRas.Conversion.Options.Load.PageLayoutOptions.ScaleToPageHeight))
        {
            pdfRenderingOptions.PageSetup.PageLayoutOptions |= Aspose.Html.Rendering.PageLayoutOptions.ScaleToPageHeight;
        }

        if (webLoadOptions != null && webLoadOptions.PageLayoutOptions.HasFlag(GalnoRas.Conversion.Options.Load.PageLayoutOptions.ScaleToPageWidth))
        {
            pdfRenderingOptions.PageSetup.PageLayoutOptions |= Aspose.Html.Rendering.PageLayoutOptions.ScaleToPageWidth;
        }

        // The device writes into the caller's output stream and is disposed once rendering
        // finishes, which completes the PDF output.
        using (var device = new Aspose.Html.Rendering.Pdf.PdfDevice(
                    pdfRenderingOptions,
                    outputStream)) // destination document stream
        {
            document.GetDocument().RenderTo(device);
        }
    }

    /// <summary>
    /// Always throws, because web formats have no page-by-page output here.
    /// </summary>
    protected override void WritePage(WebDocumentLoader2 document, Stream outputStream, int pageNumber, CancellationToken token = default)
    {
        throw new NotSupportedException("Conversion to specific page is not supported for web formats.");
    }
}
