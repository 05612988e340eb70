/*
 * Draws a decoration rectangle under a run of glyphs. Initialize must run first. It stores the
 * canvas, session, glyphs, draw-all switch and decoration list, then takes the paints, line width,
 * fill rule, padding and zoom from one of two places. They come from the canvas surface when its
 * frame flags are non-zero, and otherwise from the top layout box on the session's scope stack.
 * CenterContent then derives a vertical offset, DrawDecoration measures the glyph span, and
 * DrawRectangle sends fill and stroke commands to the print session between BeginPage and EndPage.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed partial class TableCellRenderer : IRenderBuilder
{
    private Canvas canvas;

    private IResourceSession session;

    private List<GlyphInfo2> glyphs;

    private ITextMetrics metrics;

    private IPaint fillPaint;

    private IPaint strokePaint;

    private Quantity2 lineWidth;

    private FillRule3 fillRule;

    private FillRule3 padding;

    private float zoom;

    private bool drawAll;

    private List<CssPrimitiveValue> decorations;

    private DecorationFlags decorationFlags;

    /// <summary>
    /// Frame flags taken from the surface, possibly combined with or replaced by those of the
    /// current scope box.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public DecorationFlags __nda2317b8f89daabbbad5a806()
    {
        return decorationFlags;
    }

    private void SetDecorationFlags(DecorationFlags value)
    {
        decorationFlags = value;
    }

    public void Initialize(Canvas canvas, IResourceSession session, List<GlyphInfo2> glyphs, bool drawAll, List<CssPrimitiveValue> decorations)
    {
        this.canvas = canvas;
        this.session = session;
        this.glyphs = glyphs;
        metrics = ((ImageElement4)canvas).aifx();
        this.drawAll = drawAll;
        this.decorations = decorations;
        SetDecorationFlags(this.canvas.GetSurface().GetFrame());
        // When the surface flags are non-zero, the surface supplies the paints and metrics, and
        // the top scope box, if any, only adds its frame flags with bitwise OR.
        if (__nda2317b8f89daabbbad5a806() != 0)
        {
            if (session.Scopes().Count > 0)
            {
                ILayoutBox box = session.Scopes().Peek();
                SetDecorationFlags(__nda2317b8f89daabbbad5a806() | box.GetFrame());
            }
            fillPaint = this.canvas.GetSurface().__ncf525e8eb3c60761569a15ec(session);
            strokePaint = this.canvas.GetSurface().__n3c937950b972533af4bffb82(session);
            lineWidth = this.canvas.GetSurface().GetBorders();
            fillRule = this.canvas.GetSurface().__nf6150dabab27f9278b7bba16();
            padding = this.canvas.GetSurface().GetPadding();
            zoom = this.canvas.GetSurface().__n9d13192b690225ec76785d6f();
            return;
        }
        // When the surface flags are zero, the top scope box supplies everything and its flags
        // replace the surface's. With no open scope, the fields keep their earlier values, which
        // are null or zero on a new instance.
        if (session.Scopes().Count > 0)
        {
            ILayoutBox box2 = session.Scopes().Peek();
            fillPaint = box2.GetPaddingBox();
            strokePaint = box2.GetContentBox();
            lineWidth = box2.GetBorders();
            fillRule = box2.__nf6150dabab27f9278b7bba16();
            padding = box2.GetPadding();
            zoom = box2.GetZoom();
            SetDecorationFlags(box2.GetFrame());
        }
    }

    public void CenterContent()
    {
        // Example: a width of 20 and a leading of 4 give an offset of (20 - 4) / 2 = 8.
        float num = (metrics.GetWidth() - metrics.GetLeading()) / 2f;
        DrawDecoration(num);
    }

    private void DrawDecoration(float offset)
    {
        // This descent-based value becomes the rectangle height in DrawRectangle.
        float vertical = metrics.GetDescent() / 18f;
        // Reads the first and last glyphs, so the list must not be empty or the indexing throws.
        // Nothing is drawn when the first glyph has a style.
        if (glyphs[0].Style() == null)
        {
            float num = glyphs[0].OffsetX;
            float num2 = glyphs[0].djig;
            // The width runs from the first glyph's left edge to the last glyph's right edge: a
            // first glyph at 10 and a last at 40 with width 5 give 35.
            float width = glyphs[glyphs.Count - 1].OffsetX + glyphs[glyphs.Count - 1].GetWidth() - num;
            DrawRectangle(num, num2, width, offset, vertical);
        }
    }

    private void DrawRectangle(float x, float y, float width, float offset, float height)
    {
        canvas.GetContext();
        IPrintSession printSession = session.Source();
        printSession.BeginPage();
        // Line width and zoom are set before any rectangle, so both fill and stroke use them.
        printSession.GetGraphics().__n8eb5ca4e9602dd956470e436((float)lineWidth.GetAmount());
        printSession.GetGraphics().__n4fe32cb7284ead10b1f9e426(zoom);
        PointF location = new PointF(x, y + offset);
        RectangleF rectangle = new RectangleF(location, new SizeF(width, height));
        // In draw-all mode the fill comes before the stroke. Otherwise the decoration list decides
        // which of the two run and in what order, and a keyword may repeat.
        if (drawAll)
        {
            // The fill is skipped when there is no fill paint or when the context is
            // OrientKind.Outline.
            if (fillPaint != null && session.Context() != OrientKind.Outline)
            {
                printSession.AddRectangle(rectangle);
                printSession.GetGraphics().__n81eefd57e1ebf15ed39192ba(fillPaint);
                printSession.SetFill(fillRule);
            }
            // The stroke runs whenever a stroke paint exists or the context is anything other than
            // OrientKind.Normal.
            if (strokePaint != null || session.Context() != OrientKind.Normal)
            {
                printSession.AddRectangle(rectangle);
                printSession.GetGraphics().__n5f9380b67bf7364122403661(strokePaint);
                printSession.ClosePath();
            }
        }
        else
        {
            foreach (CssPrimitiveValue item in decorations)
            {
                string cSSText = item.CSSText;
                // The first decoded keyword selects the fill step and the second the stroke step,
                // under the same conditions as the draw-all branch; any other value is ignored.
                if (cSSText == StringDecoder2.GetString(1580674877))
                {
                    if (fillPaint == null || session.Context() == OrientKind.Outline)
                    {
                        continue;
                    }
                    printSession.AddRectangle(rectangle);
                    printSession.GetGraphics().__n81eefd57e1ebf15ed39192ba(fillPaint);
                    printSession.SetFill(fillRule);
                }
                else if (cSSText == StringDecoder2.GetString(1580455509))
                {
                    if (strokePaint != null || session.Context() != OrientKind.Normal)
                    {
                        printSession.AddRectangle(rectangle);
                        printSession.GetGraphics().__n5f9380b67bf7364122403661(strokePaint);
                        printSession.ClosePath();
                    }
                }
            }
        }
        printSession.EndPage();
    }
}
