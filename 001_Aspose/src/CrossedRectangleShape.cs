/*
 * Paints a shape as an ellipse inside its rectangle. The ellipse is filled from the left handle's
 * settings, outlined with the right handle's pen and crossed by two diagonals, and then the
 * shape's text is drawn. Graphics state is saved first and restored last, so the anti-aliasing
 * change does not affect later drawing.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CrossedRectangleShape : ShapeBase
{
    internal CrossedRectangleShape(RenderContext c, float e, float g, ShapeOptions2 i) : base(c, e, g, i)
    {
    }
    internal override void PaintCrossedBox()
    {
        GraphicsState t = this.Canvas.Save();
        this.Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);

        float e = this.OffsetX;
        float g = this.OffsetY;
        float i = this.ShapeData.GetRectangle().Width;
        float o = this.ShapeData.GetRectangle().Height;
        RectangleF v = new RectangleF(e, g, i, o);
        LinePen x = ShapeGeometry.CreatePen(this.ShapeData.GetRightHandle());
        GraphicsPath y = new GraphicsPath();
        y.AddRectangle(v);
        Brush @as = ShapeGeometry.CreateFillBrush(this.ShapeData.GetLeftHandle(), y);
        if (!this.ShapeData.GetLeftHandle().IsNone())
        {
            this.Canvas.FillEllipse(@as, v);
        }
        if (!this.ShapeData.GetRightHandle().IsNone())
        {
            this.Canvas.DrawEllipse(x, e, g, i, o);
            // Each diagonal runs between two points on the ellipse, here at 45° and 225°. The y
            // value subtracts the sine because screen y grows downward. For a 100×60 box at the
            // origin this line runs from (85.36, 8.79) to (14.64, 51.21).
            this.Canvas.DrawLine(x, e + i / 2 + (float)(i / 2 * global::System.Math.Cos(AngleConverter2.ToRadians(45d))), g + o / 2 - (float)(o / 2 * global::System.Math.Sin(AngleConverter2.ToRadians(45d))), e + i / 2 + (float)(i / 2 * global::System.Math.Cos(AngleConverter2.ToRadians(225d))), g + o / 2 - (float)(o / 2 * global::System.Math.Sin(AngleConverter2.ToRadians(225d))));
            this.Canvas.DrawLine(x, e + i / 2 + (float)(i / 2 * global::System.Math.Cos(AngleConverter2.ToRadians(135d))), g + o / 2 - (float)(o / 2 * global::System.Math.Sin(AngleConverter2.ToRadians(135d))), e + i / 2 + (float)(i / 2 * global::System.Math.Cos(AngleConverter2.ToRadians(315d))), g + o / 2 - (float)(o / 2 * global::System.Math.Sin(AngleConverter2.ToRadians(315d))));
        }
        @as.Dispose();
        y.Dispose();
        x.Dispose();
        base.PaintText();
        this.Canvas.RestoreState(t);
        
    }

    internal override void PaintBounds(RectangleF c)
    {
        // Shrinks the bounds to the inscribed rectangle before the base class handles them.
        c = CellShapeRenderer.GetInscribedRect(c);
        base.PaintBounds(c);
    }
}
