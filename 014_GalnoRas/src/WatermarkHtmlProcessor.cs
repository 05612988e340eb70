/*
 * Adds a text or image watermark to an HTML document by inserting a styled div as the first child
 * of body. ApplyWatermark returns the document unchanged unless it is an Htm or Html web document
 * with watermark options, and otherwise dispatches on the watermark type. Text and Image both set
 * body to inline display, then either wrap the watermark in a container div when AutoAlign is set
 * or insert one div placed by Top, Left, Width and Height. The style helpers fill resource format
 * strings with colour, opacity, rotation, a layering value and, for images, base64 data.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WatermarkHtmlProcessor : ConversionHandler, IDocumentProcessor
{
    public WatermarkHtmlProcessor()
    {
    }

    /// <summary>
    /// Falls back to the default font when none is set, so the style helpers can read a family,
    /// size, bold and italic without a null check.
    /// </summary>
    private static Font TextFont(WatermarkTextOptions options)
    {
        return options.WatermarkFont ?? Font.CreateDefault();
    }

    private static IDocument Text(WebDocumentLoader2 html, WatermarkTextOptions options)
    {
        var document = html.GetDocument();
        // First() throws InvalidOperationException if the document has no body element.
        var body = (Aspose.Html.HTMLElement)document.GetElementsByTagName("body").First();
        body.Style.SetProperty("display", "inline");

        // With AutoAlign the outer div gets only the layering style and the inner div carries the
        // text, colour and opacity. Otherwise a single div also carries position, size, font and
        // rotation.
        if (options.AutoAlign)
        {
            var centerElement = document.CreateElement("div");
            centerElement.ClassName = "gallery";
            centerElement.SetAttribute("style", TextAlignStyleText(options));

            var textElement = document.CreateElement("div");
            textElement.ClassName = "desc";
            textElement.TextContent = options.Text;
            textElement.SetAttribute("style", TextAlignStyleTextTrans(options));

            centerElement.AppendChild(textElement);
            // Inserting before FirstChild puts the watermark ahead of all existing body content,
            // and on an empty body FirstChild is null, so the element is appended.
            body.InsertBefore(centerElement, body.FirstChild);
        }
        else
        {
            var textElement = document.CreateElement("div");
            textElement.ClassName = "desc";
            textElement.TextContent = options.Text;
            textElement.SetAttribute("style", TextStyle(options));
            body.InsertBefore(textElement, body.FirstChild);
        }

        // The same loader instance comes back, changed in place.
        return html;
    }

    private static IDocument Image(WebDocumentLoader2 html, WatermarkImageOptions options)
    {
        var document = html.GetDocument();
        var body = (Aspose.Html.HTMLElement)document.GetElementsByTagName("body").First();
        body.Style.SetProperty("display", "inline");

        if (options.AutoAlign)
        {
            var centerElement = document.CreateElement("div");
            centerElement.ClassName = "gallery";
            centerElement.SetAttribute("style", TextAlignStyleTextContainer(options));

            // No text is set in the image variant, because the image reaches the page as base64
            // inside the style string.
            var textElement = document.CreateElement("div");
            textElement.ClassName = "desc";
            textElement.SetAttribute("style", TextAlignStyleTextImageTrans(options));

            centerElement.AppendChild(textElement);
            body.InsertBefore(centerElement, body.FirstChild);
        }
        else
        {
            var textElement = document.CreateElement("div");
            textElement.ClassName = "desc";
            textElement.SetAttribute("style", TextStyleImage(options));
            body.InsertBefore(textElement, body.FirstChild);
        }

        return html;
    }

    private static string TextStyle(WatermarkTextOptions options)
    {
        Font font = TextFont(options);
        // Colour is a resource prefix followed by R, G and B, each formatted with the same
        // resource format string.
        string color = ResourceStrings.GetString(1061117227)
                       + options.Color.R.ToString(ResourceStrings.GetString(1061117395))
                       + options.Color.G.ToString(ResourceStrings.GetString(1061117395))
                       + options.Color.B.ToString(ResourceStrings.GetString(1061117395));
        // Background selects -1000 and foreground 1000. Opacity is 1 minus Transparency rounded to
        // two places, with a decimal comma swapped for a dot so that a culture printing 0,75 still
        // gives 0.75. Transparency 0.25 thus gives 0.75 and a percentage of 25. RotationAngle
        // fills three slots.
        return string.Format(ResourceStrings.GetString(1061114721), new object[]
        {
            options.Background ? -1000 : 1000,
            options.Top,
            options.Left,
            options.Width,
            options.Height,
            font.FamilyName,
            font.Size,
            font.Bold ? ResourceStrings.GetString(1061114385) : string.Empty,
            font.Italic ? ResourceStrings.GetString(1061114394) : string.Empty,
            color,
            Math.Round(1d - options.Transparency, 2).ToString(CultureInfo.CurrentCulture).Replace(',', '.'),
            Math.Round(options.Transparency * 100d, 0),
            options.RotationAngle,
            options.RotationAngle,
            options.RotationAngle
        });
    }

    private static string TextAlignStyleTextTrans(WatermarkTextOptions options)
    {
        string color = ResourceStrings.GetString(1061117227)
                       + options.Color.R.ToString(ResourceStrings.GetString(1061117395))
                       + options.Color.G.ToString(ResourceStrings.GetString(1061117395))
                       + options.Color.B.ToString(ResourceStrings.GetString(1061117395));
        // The inner aligned div gets only the colour and the two opacity values, while the outer
        // container gets the layering value.
        return string.Format(ResourceStrings.GetString(1061114108),
            color,
            Math.Round(1d - options.Transparency, 2).ToString(CultureInfo.CurrentCulture).Replace(',', '.'),
            Math.Round(options.Transparency * 100d, 0));
    }

    private static string TextAlignStyleText(WatermarkTextOptions options)
    {
        return string.Format(ResourceStrings.GetString(1061115475), options.Background ? -1000 : 1000);
    }

    private static string TextStyleImage(WatermarkImageOptions options)
    {
        // Width and Height appear twice, once for the div and once after the base64 image. A null
        // Image makes Convert.ToBase64String throw ArgumentNullException.
        return string.Format(ResourceStrings.GetString(1061115586), new object[]
        {
            options.Top,
            options.Left,
            options.Width,
            options.Height,
            Math.Round(1d - options.Transparency, 2).ToString(CultureInfo.CurrentCulture).Replace(',', '.'),
            Math.Round(options.Transparency * 100d, 0),
            options.RotationAngle,
            options.RotationAngle,
            options.RotationAngle,
            options.Background ? -1000 : 1000,
            Convert.ToBase64String(options.Image),
            options.Width,
            options.Height
        });
    }

    private static string TextAlignStyleTextImageTrans(WatermarkImageOptions options)
    {
        // Fills two rotation slots here against three in TextStyleImage, with no position or size,
        // because the container handles placement.
        return string.Format(ResourceStrings.GetString(1061114956), new object[]
        {
            Math.Round(1d - options.Transparency, 2).ToString(CultureInfo.CurrentCulture).Replace(',', '.'),
            Math.Round(options.Transparency * 100d, 0),
            options.RotationAngle,
            options.RotationAngle,
            Convert.ToBase64String(options.Image)
        });
    }

    private static string TextAlignStyleTextContainer(WatermarkImageOptions options)
    {
        return string.Format(ResourceStrings.GetString(1061115350), options.Background ? -1000 : 1000);
    }

    public IDocument ApplyWatermark(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        // Both casts use as, so a non-web document, or options without watermark support, pass
        // through unchanged instead of throwing.
        var html = document as WebDocumentLoader2;
        var watermarkOptions = options as IWatermarkedConvertOptions;
        if (html == null || watermarkOptions == null)
        {
            return document;
        }

        // Only Htm and Html are edited, and other web types such as Xml are returned as they are.
        if (html.GetFileType() != WebFileType.Htm && html.GetFileType() != WebFileType.Html)
        {
            return document;
        }

        // Text is checked before image, and a watermark of any other type, or a null one, leaves
        // the document untouched.
        if (watermarkOptions.Watermark is WatermarkTextOptions textOptions)
        {
            return Text(html, textOptions);
        }

        if (watermarkOptions.Watermark is WatermarkImageOptions imageOptions)
        {
            return Image(html, imageOptions);
        }

        return document;
    }
}
