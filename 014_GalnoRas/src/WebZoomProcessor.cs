/*
 * Applies a zoom percentage from the web load options to a loaded HTML document. A document of any
 * other type passes through unchanged. Otherwise a style rule is added to the page head, and the
 * same document instance is returned.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

#region Aspose adapters

internal sealed class WebZoomProcessor : ConversionStep, IDocumentProcessor
{
    public IDocument Process(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default)
    {
        WebDocumentLoader2 webDocument = document as WebDocumentLoader2;
        if (webDocument == null)
            return document;
        SetZoom(webDocument.GetDocument(), ((WebLoadOptions)document.GetLoadOptions()).Zoom);
        return document;
    }

    private static void SetZoom(Aspose.Html.Dom.Document document, int zoom)
    {
        // At 100 no style is added. At 150 the rule written is body,img{zoom:1.5}, and the
        // invariant culture keeps the decimal point.
        if (zoom == 100)
            return;
        Aspose.Html.Dom.Element element = document.CreateElement("style");
        element.TextContent = string.Format(CultureInfo.InvariantCulture, "body,img{{zoom:{0}}}", zoom / (double)100);
        document.GetElementsByTagName("head").First().AppendChild(element);
    }
}

#endregion Aspose adapters
