/*
 * Builds the outline and text area of a frame shape whose corners are cut by a square notch.
 * GetCornerRadius sizes that notch, and both CreateRoundedPath and GetInnerBounds rely on it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class RoundedFrameShape : ShapeBase
{
    internal RoundedFrameShape(RenderContext autoShape, float leftmargin, float topmargin, ShapeOptions2 img)
        : base(autoShape, leftmargin, topmargin, img)
    { }

    private float GetCornerRadius(RectangleF rect)
    {
        float radius = 0f;
        // With a frame that has at least one buyr entry, the radius is min(width, height) *
        // buyr[0] / bucj. Otherwise it is 24% of the shorter side, so a 100x50 rectangle gives 12.
        if (buci.GetFrame() != null)
        {
            if (buci.GetFrame().buyr.Count > 0)
            {
                radius = Math.Min(rect.Width, rect.Height) * Convert.ToSingle(buci.GetFrame().buyr[0]) / bucj;
            }
            else
            {
                radius = Math.Min(rect.Width, rect.Height) * 0.24f;
            }
        }
        else
        {
            radius = Math.Min(rect.Width, rect.Height) * 0.24f;
        }
        return radius;
    }

    internal override GraphicsPath CreateRoundedPath(RectangleF rect)
    {
        GraphicsPath gp = new GraphicsPath();
        PointF[] points = new PointF[12];
        float radius = GetCornerRadius(rect);

        // A zero or negative radius falls back to a plain rectangle placed at rect's own X and Y.
        if (radius <= 0f)
        {
            gp.AddRectangle(rect);
            gp.CloseFigure();
            return gp;
        }

        // Twelve points offset by bucl and bucm trace straight segments only. Each corner gets an
        // r-by-r square notch, giving a plus-shaped polygon. For 100x50 and r 12, the top edge
        // runs from x 12 to 88 and the left edge from y 12 to 38.
        points[0] = new PointF(bucl, radius + bucm);
        points[1] = new PointF(radius + bucl, radius + bucm);
        points[2] = new PointF(radius + bucl, bucm);
        points[3] = new PointF(rect.Width - radius + bucl, bucm);
        points[4] = new PointF(rect.Width - radius + bucl, radius + bucm);
        points[5] = new PointF(rect.Width + bucl, radius + bucm);
        points[6] = new PointF(rect.Width + bucl, rect.Height - radius + bucm);
        points[7] = new PointF(rect.Width - radius + bucl, rect.Height - radius + bucm);
        points[8] = new PointF(rect.Width - radius + bucl, rect.Height + bucm);
        points[9] = new PointF(radius + bucl, rect.Height + bucm);
        points[10] = new PointF(radius + bucl, rect.Height - radius + bucm);
        points[11] = new PointF(bucl, rect.Height - radius + bucm);

        gp.AddLine(points[0], points[1]);
        gp.AddLine(points[1], points[2]);
        gp.AddLine(points[2], points[3]);
        gp.AddLine(points[3], points[4]);
        gp.AddLine(points[4], points[5]);
        gp.AddLine(points[5], points[6]);
        gp.AddLine(points[6], points[7]);
        gp.AddLine(points[7], points[8]);
        gp.AddLine(points[8], points[9]);
        gp.AddLine(points[9], points[10]);
        gp.AddLine(points[10], points[11]);
        gp.AddLine(points[11], points[0]);
        gp.CloseFigure();
        return gp;
    }

    internal override RectangleF GetInnerBounds(RectangleF rect)
    {
        // The radius comes from the shape's own rectangle, not from rect. The trim falls on the
        // shorter axis: a wide 100x50 shape with r 12 moves Y down by 12 and cuts the height by
        // 24, and a tall or square shape trims left and right instead.
        RectangleF rectangle = buci.GetRectangle();
        float radius = GetCornerRadius(rectangle);
        if (rectangle.Width > rectangle.Height)
        {
            rect.Y += radius;
            rect.Height -= 2 * radius;
        }
        else
        {
            rect.X += radius;
            rect.Width -= 2 * radius;
        }
        return base.GetInnerBounds(rect);
    }
}
