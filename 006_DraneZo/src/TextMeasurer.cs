/*
 * Render backend that supplies a PdfWriter and an enabled ImageSource3. After rendering it copies
 * the writer's output stream into the caller's stream and returns the renderer's page size; an
 * empty writer stack yields a zero size and copies nothing.
 */
using System.Drawing;
using System.IO;

internal sealed class TextMeasurer : RenderBase
{
    internal override GraphicsElement2 CreateFontResolver()
    {
        GraphicsElement2 writer = new PdfWriter(true);
        return writer;
    }

    internal override EncodedImage2 CreateFontLookup(RenderOptions5 options)
    {
        ImageSource3 source = new ImageSource3();
        source.SetEnabled(true);
        return source;
    }

    internal override SizeF MeasureRender(ContextSettings settings, GraphicsElement2 element, Stream output)
    {
        PdfWriter writer = (PdfWriter)element;
        if (writer.GetStackDepth() == 0)
        {
            return default(SizeF);
        }
        DocumentRenderer2.CopyStreamRewind(writer.GetOutputStream(), output);
        return settings.GetRenderer().GetPageSize();
    }
}
