/*
 * Draws a 24-pointed star and places a label inside it. ToGraphicsPath sets labelInset from the
 * frame's first buyr entry, or from a built-in value when there is none, and builds the outline.
 * PositionLabel reads that same labelInset, so it relies on ToGraphicsPath having run first for
 * the current size.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells;

internal sealed class StarShape9 : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float labelInset;

    internal StarShape9(RenderContext context, float x, float y, ShapeRenderer2 renderer) : base(context, x, y, (ShapeObject)renderer) { }

    internal override GraphicsPath ToGraphicsPath(RectangleF rect)
    {
        float x = rect.X;
        float y = rect.Y;
        float width = rect.Width;
        float height = rect.Height;
        if (this.RenderContext2.GetFrame().buyr.Count > 0)
        {
            // The inset is half the height times one minus the row over half of ShapeScale. With
            // height 100, row 2500 and ShapeScale 10000, it is 50 × (1 − 0.5) = 25.
            this.labelInset = height / 2f * (1f - Convert.ToSingle(((IndexPair2)this.RenderContext2.GetFrame().buyr[0]).GetRow()) / (this.ShapeScale / 2f));
        }
        else
        {
            this.labelInset = height / 2f * (1f - 2475f / (this.ShapeScale / 2f));
        }
        // Together these give innerHeight = 2 × labelInset (50 in the example above), and
        // innerWidth keeps the outer width-to-height ratio.
        float offset = rect.Height / 2f - this.labelInset;
        float innerHeight = height - 2f * offset;
        float innerWidth = innerHeight * width / height;
        GraphicsPath graphicsPath = new GraphicsPath();
        PointF[] points = new PointF[3];
        // Each of the 24 steps spans 15 degrees: an outer point at i × 15°, an inner point 7.5°
        // further on along the smaller ellipse, and the next outer point. The sine is negated
        // because y grows downward, and coordinates are truncated to whole units.
        for (int i = 0; i < 24; i++)
        {
            points[0] = new PointF((float)((int)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians((double)((float)i * 15f))) * (double)width / 2.0)), (float)((int)(y + height / 2f + -Math.Sin(AngleConverter2.ToRadians((double)((float)i * 15f))) * (double)height / 2.0)));
            points[2] = new PointF((float)((int)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians((double)((float)(i + 1) * 15f))) * (double)width / 2.0)), (float)((int)(y + height / 2f + -Math.Sin(AngleConverter2.ToRadians((double)((float)(i + 1) * 15f))) * (double)height / 2.0)));
            points[1] = new PointF((float)((int)(x + width / 2f + Math.Cos(AngleConverter2.ToRadians(7.5 + (double)((float)i * 15f))) * (double)innerWidth / 2.0)), (float)((int)(y + height / 2f + -Math.Sin(AngleConverter2.ToRadians(7.5 + (double)((float)i * 15f))) * (double)innerHeight / 2.0)));
            graphicsPath.AddLine(points[0], points[1]);
            graphicsPath.AddLine(points[1], points[2]);
        }
        return graphicsPath;
    }

    internal override void PositionLabel()
    {
        // The canvas is restored before any check, so this happens even when the text is skipped.
        this.GraphicsCanvas.Restore();
        RectangleF rect = this.RenderContext2.GetRectangle();
        // The label area shrinks by the inset computed during the most recent ToGraphicsPath call.
        rect.Width -= this.labelInset;
        rect.Height -= this.labelInset;
        // When bera() is false, the rectangle is pulled in on every side by half of berj().
        if (!this.RenderContext2.GetRightHandle().bera())
        {
            rect.Inflate(-(this.RenderContext2.GetRightHandle().berj() / 2f), -(this.RenderContext2.GetRightHandle().berj() / 2f));
        }
        float fontOffset = BrushFactory2.QuarterValue(this.RenderContext2.GetFont().Size);
        // Left or top alignment indents by a quarter of the font size, but only when bnpw() is
        // zero. Bottom or right alignment narrows the rectangle instead, but only when bnpy() is
        // zero.
        if (this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Left || this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Top)
        {
            if (this.RenderContext2.GetTextBody().bnpw() == 0)
            {
                rect.X += fontOffset;
            }
        }
        else if (this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Bottom || this.RenderContext2.GetHorizontalAlignment() == TextAlignmentType.Right)
        {
            if (this.RenderContext2.GetTextBody().bnpy() == 0)
            {
                rect.Width -= fontOffset;
            }
        }
        rect.X += (float)this.RenderContext2.GetTextBody().bnpw() + this.labelInset / 2f;
        rect.Y += (float)this.RenderContext2.GetTextBody().bnpx() + this.labelInset / 2f;
        int fontHeight = this.RenderContext2.GetFont().Height;
        // A rectangle shorter than the font is grown to the font height around its center. For
        // example, height 10 with font height 16 moves y up by 3.
        if (rect.Height < (float)fontHeight)
        {
            float shift = ((float)fontHeight - rect.Height) / 2f;
            rect = new RectangleF(rect.X, rect.Y - shift, rect.Width, (float)fontHeight);
        }
        // Text that is exactly "_" is not drawn.
        if (this.RenderContext2.GetText().Equals("_"))
        {
            return;
        }
        BrushFactory2.DrawOrientedText(this.GraphicsCanvas, this.RenderContext2, rect, this.RenderContext2.GetText(), this.RenderContext2.GetOrientation(), this.RenderContext2.GetFont(), this.RenderContext2.GetFontColor(), this.RenderContext2.GetHorizontalAlignment(), this.RenderContext2.GetVerticalAlignment());
    }
}
