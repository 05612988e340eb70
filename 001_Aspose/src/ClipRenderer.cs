/*
 * Writes one shape as a tagged element through a ContentWriter. The path data comes from
 * PathDataBuilder, followed by attributes for bounds, line style, fill and transform, then text
 * runs, a font colour, the brush content and the path itself. WriteShape writes nothing and
 * returns false when the path data is empty. On success it leaves its first tag open for
 * CloseShape to end.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ClipRenderer
{
    private readonly ColorNameResolver resolver;

    private readonly BrushRenderer brushRenderer;

    internal ClipRenderer(ColorNameResolver ra, BrushRenderer render)
    {
        resolver = ra;
        brushRenderer = render;
    }

    internal bool WriteShape(ContentWriter saver, ImagePartWriter2 drawn, FilledShape img)
    {
        PathDataBuilder filler = new PathDataBuilder(null, resolver);
        string pathData = filler.BuildPath(img, false);
        if (!BinaryHelpers.HasText(pathData))
        {
            return false;
        }

        // Two tags are opened, here and at "End" below, but only one EndTag follows, so after a
        // true result the caller ends this one with CloseShape.
        saver.WriteTag(string.Empty);
        saver.WriteAttribute("Name", NumberFormatter.FormatInt(drawn.GetId()));
        // The rectangle always starts at the origin and takes its size from the writer's scale
        // values.
        RectangleF rect = new RectangleF(0f, 0f, drawn.GetScaleX(), drawn.GetScaleY());
        saver.WriteAttribute("Rect", resolver.FormatRectangle(rect));
        if (img.GetPaintSource() != null)
        {
            saver.WriteAttribute("HasLine", "lbtrue");
            saver.WriteAttribute("Texture", resolver.FormatUnit(img.GetPaintSource().GetWidth()));
            saver.WriteAttribute("JoinLineStyle", resolver.FormatLineJoin(img.GetPaintSource().GetLineJoin()));
            // The miter limit is written only for miter joins, and the dash offset and pattern
            // only for non-solid dashes. The Texture attribute carries the pen width.
            if (img.GetPaintSource().GetLineJoin() == LineJoin.Miter || img.GetPaintSource().GetLineJoin() == LineJoin.MiterClipped)
            {
                saver.WriteAttribute("JoinMitterLimit", resolver.FormatNumber(img.GetPaintSource().GetMiterLimit()));
            }

            saver.WriteAttribute("LineCap", resolver.FormatLineCap(img.GetPaintSource().GetLineCap()));
            if (img.GetPaintSource().GetDashStyle() != DashStyle.Solid)
            {
                saver.WriteAttribute("DashStyle", resolver.FormatNumber(img.GetPaintSource().GetDashOffset()));
                saver.WriteAttribute("DashPattern", resolver.FormatFloatArray(resolver.GetNonZeroValues(img.GetPaintSource())));
            }
        }
        else
        {
            saver.WriteAttribute("HasLine", "lbfalse");
        }

        if (img.GetFillBrush() != null)
        {
            saver.WriteAttribute("HasFill", "lbtrue");
        }
        else
        {
            saver.WriteAttribute("HasFill", "lbfalse");
        }

        // The matrix is cloned so that disposing it after formatting leaves the writer's current
        // matrix intact.
        Matrix matrix = drawn.GetCurrentMatrix().GetMatrix().Clone();
        saver.WriteAttribute("MatrixTransform", resolver.FormatMatrix(matrix));
        matrix.Dispose();
        XmlStyleWriter.WriteRichTextRuns(saver, drawn.GetCurrentMatrix().GetTextRuns(), rect, resolver);
        // A font colour is written only for a solid-colour pen.
        if (img.GetPaintSource() != null && img.GetPaintSource().GetPenType() == PenType.SolidColor)
        {
            XmlStyleWriter.WriteFontColor(saver, img.GetPaintSource().GetColor(), resolver);
        }

        if (img.GetFillBrush() != null)
        {
            brushRenderer.Paint(saver, drawn, img.GetFillBrush());
        }

        saver.WriteTag("End");
        saver.WriteData(pathData);
        saver.EndTag();
        return true;
    }

    internal void CloseShape(ContentWriter saver)
    {
        saver.EndTag();
    }
}
