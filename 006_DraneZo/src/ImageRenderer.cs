/*
 * Renders through a TiffCanvas and copies that canvas's first page bytes into the output stream.
 */
using System.Drawing;
using System.IO;

internal sealed class ImageRenderer : DocumentRenderer2
{
    internal override GraphicsElement2 CreateFormat()
    {
        GraphicsElement2 format = new TiffCanvas(false);
        return format;
    }

    internal override EncodedImage2 CreateContext(ColorStyle2 style)
    {
        // The cast throws InvalidCastException unless the style implements IRtfOptions, and its
        // GetLimit() becomes the context resolution.
        IRtfOptions options = (IRtfOptions)style;
        KindedNode settings = new KindedNode();
        settings.SetResolution(options.GetLimit());
        EncodedImage2 result = settings;
        return result;
    }

    internal override SizeF RenderPage(ContextSettings settings, GraphicsElement2 element, Stream output)
    {
        TiffCanvas canvas = (TiffCanvas)element;
        bool isEmpty = canvas.GetPages().Length == 0;
        SizeF size;
        // With no pages, nothing is written and an empty (0, 0) size is returned.
        if (isEmpty)
        {
            size = default(SizeF);
            return size;
        }

        // Only the first page is written, and the returned size comes from the settings' renderer,
        // not from the image bytes.
        output.Write(canvas.GetPages()[0], 0, canvas.GetPages()[0].Length);
        SizeF pageSize = settings.GetRenderer().GetPageSize();
        return pageSize;
    }
}
