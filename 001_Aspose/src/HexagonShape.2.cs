/*
 * Draws a horizontal hexagon in a rectangle, with the left and right ends pointed and the cut set
 * in by 24% of the shorter side. SetBounds narrows later bounds by that same inset. The inset is
 * stored by CreatePath, so SetBounds uses the value from the last path built, or 0 before any.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;

internal sealed class HexagonShape : ShapeBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private float inset;

    internal HexagonShape(RenderContext context, float x, float y, ShapeRenderer2 renderer)
        : base(context, x, y, renderer)
    {
    }

    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        GraphicsPath path;
        path = new GraphicsPath();
        // Example: a 100 by 50 box gives inset 12, so the vertices are (12,0), (88,0), (100,25),
        // (88,50), (12,50) and (0,25), each shifted by bucl and bucm rather than by bounds.X and
        // bounds.Y.
        this.inset = Math.Min(bounds.Width, bounds.Height) * 0.24f;
        // A zero or negative side gives no inset, so the plain rectangle is used.
        if (this.inset <= 0)
        {
            path.AddRectangle(bounds);
            path.CloseFigure();
            return path;
        }
        PointF[] points;
        points = new PointF[6];
        points[0] = new PointF(this.inset + this.bucl, this.bucm);
        points[1] = new PointF(bounds.Width - this.inset + this.bucl, this.bucm);
        points[2] = new PointF(bounds.Width + this.bucl, (bounds.Height / 2) + this.bucm);
        points[3] = new PointF(bounds.Width - this.inset + this.bucl, bounds.Height + this.bucm);
        points[4] = new PointF(this.inset + this.bucl, bounds.Height + this.bucm);
        points[5] = new PointF(this.bucl, (bounds.Height / 2) + this.bucm);
        path.AddLine(points[0], points[1]);
        path.AddLine(points[1], points[2]);
        path.AddLine(points[2], points[3]);
        path.AddLine(points[3], points[4]);
        path.AddLine(points[4], points[5]);
        path.AddLine(points[5], points[0]);
        path.CloseFigure();
        return path;
    }

    internal override void SetBounds(RectangleF bounds)
    {
        bounds = this.InsetBounds(bounds);
        base.SetBounds(bounds);
    }

    private RectangleF InsetBounds(RectangleF bounds)
    {
        float left;
        left = bounds.X + this.inset;
        float top;
        top = bounds.Y;
        return new RectangleF(left, top, bounds.Width - (2 * this.inset), bounds.Height);
    }
}
