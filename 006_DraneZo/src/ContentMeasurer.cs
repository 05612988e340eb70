/*
 * Produces the page bytes and size for a measuring render: CreateFontResolver supplies a
 * TiffCanvas, and MeasureRender casts the graphics back to TiffCanvas, copies its first page to
 * the output and returns the renderer's size.
 */
using System.IO;
using System.Drawing;

/// <summary>
/// Renderer that writes the first rendered page and measures it
/// </summary>
internal sealed class ContentMeasurer : RenderBase
{
    internal override GraphicsElement2 CreateFontResolver()
    {
        GraphicsElement2 context = new TiffCanvas(false);

        return context;
    }

    internal override EncodedImage2 CreateFontLookup(RenderOptions5 options)
    {
        // The cast throws InvalidCastException unless the options also implement IRtfOptions.
        IRtfOptions rtfOptions = (IRtfOptions)options;
        KindedNode node = new KindedNode();
        node.SetResolution(rtfOptions.GetLimit());
        EncodedImage2 result = node;
        return result;
    }

    internal override SizeF MeasureRender(ContextSettings settings, GraphicsElement2 graphics, Stream contents)
    {
        TiffCanvas canvas = (TiffCanvas)graphics;
        // With no pages, nothing is written and the result is an empty SizeF.
        if (canvas.GetPages().Length == 0)
        {
            return default(SizeF);
        }

        contents.Write(canvas.GetPages()[0], 0, canvas.GetPages()[0].Length);
        return settings.GetRenderer().cqmc();
    }
}
