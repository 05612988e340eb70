/*
 * Draws a rounded rectangle whose corner radius is 20% of the shorter side. It shrinks the text
 * area so text stays clear of the corners.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class RoundedRectangleRenderer : ShapeBase {

    internal RoundedRectangleRenderer(RenderContext type, float x, float y, ShapeRenderer2 w) : base(type, x, y, w) {
    }

    //Construct a round rect path with smooth edges
    internal override GraphicsPath CreatePath(RectangleF rect) {
        GraphicsPath path = new GraphicsPath();
        // For a 100 x 50 rectangle the radius is 10, so each corner arc sits in a 20 x 20 box that
        // moves clockwise from the top-left corner.
        float num = Math.Min(rect.Width, rect.Height) * 0.2f;

        // A zero or negative size gives a plain rectangle instead of degenerate arcs.
        if (num <= 0) {
            path.AddRectangle(rect);
            path.CloseFigure();
            return path;
        }

        float num2 = num * 2f;
        SizeF size = new SizeF(num2, num2);
        RectangleF ret = new RectangleF(rect.Location, size);
        path.AddArc(ret, 180f, 90f);
        ret.X = rect.Right - num2;
        path.AddArc(ret, 270f, 90f);
        ret.Y = rect.Bottom - num2;
        path.AddArc(ret, 0f, 90f);
        ret.X = rect.Left;
        path.AddArc(ret, 90f, 90f);
        path.CloseFigure();
        return path;
    }

    internal override void DrawText(RectangleF c) {

        c = GetTextRectangle(c);
        base.DrawText(c);
    }

    //Calculates proper rectangle to fill text
    private RectangleF GetTextRectangle(RectangleF rect) {
        float num = Math.Min(rect.Width, rect.Height) * 0.2f;
        if (num <= 0) {
            return rect;
        }

        float num2 = num * 2f;
        RectangleF val = ShapeRenderer6.GetInscribedEllipseRect(new RectangleF(rect.X, rect.Y, num2, num2));
        // The inset is the offset of the inscribed rectangle within the top-left corner's square
        // of side twice the radius, applied on both sides.
        float num3 = val.X - rect.X;
        float num4 = val.Y - rect.Y;
        float num5 = val.X;
        float num6 = val.Y;

        return new RectangleF(num5, num6, rect.Width - 2f * num3, rect.Height - 2f * num4);
    }

}
