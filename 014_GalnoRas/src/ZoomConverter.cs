/*
 * Applies a zoom setting from the convert options to a loaded document, chosen by the document's
 * file category. The constructor maps category codes 1 to 4 to one action each. ApplyZoom takes
 * the category from the file extension, forces SVG to category 1, runs the matching action if
 * there is one, and returns the same instance. Most actions return unchanged when the options are
 * not the type they expect. The PDF, web and SVG paths also skip a zoom of exactly 100.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DraneZo.Annotations;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ZoomConverter : ConversionHandler, IDocumentProcessor
{
    /// <summary>
    /// Keyed by the category codes FileCategoryMap returns, and a category with no entry leaves the
    /// document unchanged.
    /// </summary>
    private readonly IDictionary<int, ZoomAction> actions = new Dictionary<int, ZoomAction>();

    public ZoomConverter()
    {
        actions.Add(2, new ZoomAction(ApplyPdfZoom));
        actions.Add(4, new ZoomAction(ApplySpreadsheetZoom));
        actions.Add(1, new ZoomAction(ApplyDocumentZoom));
        actions.Add(3, new ZoomAction(ApplyPresentationZoom));
    }

    private static void ApplyPdfZoom(IDocument document, ConvertOptions options)
    {
        var pdfOptions = options as PdfConvertOptions;
        // Options of another type, or a zoom of exactly 100, leave the PDF unchanged.
        if (pdfOptions == null || pdfOptions.PdfOptions.Zoom == 100)
        {
            return;
        }
        var pdfDocument = (PdfSourceDocument)document;
        // The percentage becomes a scale factor, so 150 gives 1.5. It is placed in an XYZ
        // destination at 0,0 and set as the PDF open action.
        var action = new GoToAction(new XYZExplicitDestination(0, 0d, 0d, pdfOptions.PdfOptions.Zoom / 100d));
        pdfDocument.GetDocument().OpenAction = action;
    }

    private static void ApplySpreadsheetZoom(IDocument document, ConvertOptions options)
    {
        if (!(options is SpreadsheetConvertOptions))
        {
            return;
        }
        foreach (Aspose.Cells.Worksheet worksheet in ((WorksheetTransformerBase)document).GetDocument().Worksheets)
        {
            // Every worksheet gets the same value, and unlike the PDF path, 100 is written too.
            worksheet.Zoom = ((SpreadsheetConvertOptions)options).Zoom;
        }
    }

    private static void ApplyDocumentZoom(IDocument document, ConvertOptions options)
    {
        // Types are tested in the order web, SVG, word-processing, and a document of none of these
        // types is left as is.
        var webDocument = document as WebDocumentLoader2;
        if (webDocument != null)
        {
            ApplyWebZoom(webDocument, options);
            return;
        }
        var svgDocument = document as SvgDocumentLoader;
        if (svgDocument != null)
        {
            ApplySvgZoom(svgDocument.Stream, options);
            return;
        }
        var wordsDocument = document as WordsDocumentWrapper;
        if (wordsDocument != null)
        {
            if (!(options is WordProcessingConvertOptions))
            {
                return;
            }
            wordsDocument.GetDocument().ViewOptions.ZoomPercent = ((WordProcessingConvertOptions)options).Zoom;
        }
    }

    private static void ApplyWebZoom(WebDocumentLoader2 document, ConvertOptions options)
    {
        var webOptions = options as WebConvertOptions;
        if (webOptions == null)
        {
            return;
        }
        if (webOptions.Zoom == 100)
        {
            return;
        }
        var htmlDocument = document.GetDocument();
        var style = htmlDocument.CreateElement(ResourceStrings.GetString(1061114701));
        // The factor is rounded to two places, so 125 gives 1.25 and 33 gives 0.33. The Replace
        // guarantees a dot as the decimal separator in the inserted text.
        style.TextContent = string.Format(ResourceStrings.GetString(1061120631), Math.Round(webOptions.Zoom / 100d, 2).ToString(CultureInfo.InvariantCulture).Replace(',', '.'));
        // First throws InvalidOperationException if the document has no element with that tag
        // name.
        htmlDocument.GetElementsByTagName(ResourceStrings.GetString(1061120751)).First().AppendChild(style);
    }

    private static void ApplySvgZoom(Stream stream, ConvertOptions options)
    {
        // The whole stream is decoded as UTF-8 before the options are checked, and content without
        // the marker string is left unchanged.
        string content = Encoding.UTF8.GetString(StreamUtilities.ToByteArray(stream));
        if (string.IsNullOrEmpty(content) || !content.Contains(ResourceStrings.GetString(1061120656)))
        {
            return;
        }
        var webOptions = options as WebConvertOptions;
        if (webOptions == null)
        {
            return;
        }
        if (webOptions.Zoom == 100)
        {
            return;
        }
        // Every occurrence of one resource string is replaced with a formatted string carrying the
        // rounded factor, for example 1.5 for a zoom of 150.
        string updated = content.Replace(ResourceStrings.GetString(1061120644), string.Format(ResourceStrings.GetString(1061120650), Math.Round(webOptions.Zoom / 100d, 2).ToString(CultureInfo.InvariantCulture).Replace(',', '.')));
        byte[] bytes = Encoding.UTF8.GetBytes(updated);
        // Writing from position 0 overwrites in place, and the length is then set so no old
        // tail bytes remain after a shorter result.
        stream.Position = 0L;
        stream.Write(bytes, 0, bytes.Length);
        stream.SetLength(bytes.Length);
    }

    private static void ApplyPresentationZoom(IDocument document, ConvertOptions options)
    {
        // The cast comes before the options check, so a document of another type throws
        // InvalidCastException even when the options would be ignored.
        var presentation = (ProtectedPresentationLoader)document;
        var presentationOptions = options as PresentationConvertOptions;
        if (presentationOptions == null)
        {
            return;
        }
        // Scale receives the zoom value unchanged, including 100.
        presentation.GetDocument().ViewProperties.SlideViewProperties.Scale = presentationOptions.Zoom;
    }

    public IDocument ApplyZoom(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        var categoryMap = new FileCategoryMap();
        int category = categoryMap.GetCategory(document.FileType.Extension);
        // SVG is forced to category 1 so ApplyDocumentZoom reaches its SVG branch, whatever
        // category the extension maps to.
        if (document.FileType == PageDescriptionLanguageFileType.Svg)
        {
            category = 1;
        }
        if (actions.ContainsKey(category))
        {
            actions[category](document, options);
        }
        // The same instance is returned because every action changes the document or its stream in
        // place.
        return document;
    }

    private delegate void ZoomAction(IDocument document, ConvertOptions options);
}
