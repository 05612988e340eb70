using System;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Exports a sized item as image bytes in the format named by the style's mode. SVG output comes
/// from PageDescriptor.ToSvg, is cut down to a single XML node and is encoded as UTF-8. Raster
/// output draws the item into a ManagedImage and saves it to a memory stream. MapFormat converts
/// each ExportFormat to its ImageFormat5 one to one. Any other mode throws
/// InvalidOperationException.
/// </summary>
internal static class ImageExporter2
{
    internal static byte[] RenderImage (SizedItem a, TextStyleBase b)
    {
        switch (b.GetMode())
        {
            case ExportFormat.Svg:
                // SVG takes an empty rectangle and the style's DPI. Among the raster formats only
                // Jpeg uses the style's DPI and right-to-left flag; Bmp, Png and Tiff are fixed at
                // 96 with the flag false.
                return RenderText(a, RectangleF.Empty, b.GetDpi());
            case ExportFormat.Bmp:
                return RenderBitmap(a, ImageKind2.Bmp, 96f, false);
            case ExportFormat.Jpeg:
                return RenderBitmap(a, ImageKind2.Jpeg, b.GetDpi(), b.GetIsRightToLeft());
            case ExportFormat.Png:
                return RenderBitmap(a, ImageKind2.Png, 96f, false);
            case ExportFormat.Tiff:
                return RenderBitmap(a, ImageKind2.Tiff, 96f, false);
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1580722438));
    }

    internal static ImageFormat5 MapFormat (
        ExportFormat a)
    {
        switch (a)
        {
            case ExportFormat.Svg:
                return ImageFormat5.Svg;
            case ExportFormat.Bmp:
                return ImageFormat5.Bmp;
            case ExportFormat.Jpeg:
                return ImageFormat5.Jpeg;
            case ExportFormat.Png:
                return ImageFormat5.Png;
            case ExportFormat.Tiff:
                return ImageFormat5.Tiff;
        }
        throw new InvalidOperationException(StringDecoder2.GetString(1580722438));
    }

    internal static byte[] RenderText (SizedItem a, RectangleF b, int c)
    {
        return ToUtf8Bytes(PageDescriptor.ToSvg(ref a, false, b, false, c));
    }

    internal static byte[] ToUtf8Bytes (string a)
    {
        return Encoding.UTF8.GetBytes(ExtractXmlFragment(a));
    }

    internal static string ExtractXmlFragment (string a)
    {
        // Regex matches are removed before the text is loaded as XML.
        Regex rgx = new Regex(StringDecoder2.GetString(1580722471));
        a = rgx.Replace(a, String.Empty);

        XmlDocument doc = new XmlDocument();
        // With a null XmlResolver, LoadXml does not fetch external DTDs or entities.
        doc.XmlResolver = null;
        doc.LoadXml(a);
        XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
        nsmgr.AddNamespace(StringDecoder2.GetString(1580722627), StringDecoder2.GetString(1580722650));
        // The node is chosen by a namespace-prefixed XPath, and only its outer XML is returned.
        XmlNode root = doc.SelectSingleNode(StringDecoder2.GetString(1580722677), nsmgr);
        a = root.OuterXml;

        return a;

    }

    private static byte[] RenderBitmap (SizedItem a, ImageKind2 b, float c, bool d)
    {
        // The pixel size converts the rounded size from 96 units per inch to c. For example, width
        // 100 at c = 150 gives ceil(156.25) = 157 pixels, and at 96 it stays 100. The same c is
        // passed as both resolutions.
        using (ManagedImage doc = new ManagedImage((int)Math.Ceiling(a.GetRoundedWidth() * c / 96), (int)Math.Ceiling(a.GetRoundedHeight() * c / 96),
                                 c, c))
        {
            using (GraphicsContext2 iframeWrapper = new GraphicsContext2(doc))
            {
                // Text and shape antialiasing are switched on before Render, so the drawing uses
                // them.
                iframeWrapper.SetTextHintAntiAlias();
                iframeWrapper.EnableAntiAliasing();

                ViewFlags options = new ViewFlags();
                // The flag d, which is the style's right-to-left flag for Jpeg and false for the
                // other formats, reaches the renderer through ViewFlags.SetIsDirty.
                options.SetIsDirty(d);

                ElementRenderer4 renderer = new ElementRenderer4(options);
                renderer.Render(a, iframeWrapper.GetGraphics(), doc.GetBitmap());

                MemoryStream ms;
                using (ms = new MemoryStream())
                {
                    doc.Save7(ms, b);
                    // ToArray copies the bytes before the stream closes, and the using blocks
                    // dispose the graphics context and the image once the return leaves them.
                    byte[] buf = ms.ToArray();
                    ms.Close();

                    return buf;
                }
            }
        }
    }
}
