/*
 * Draws a seven-sided outline inside a bounding box. For directions 1 and 4 it has a point at the
 * top centre, is widest just below the middle, and has a flat edge along the bottom. Directions 2
 * and 3 draw the same outline upside down. Vertices are fixed fractions of the box width and
 * height. GetInnerBounds shrinks the box by matching 10% and 20% fractions before passing it to
 * the base class, and GetVertices returns the upright outline as a point array.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class SevenPointShape : ShapeBase
{
    internal SevenPointShape(RenderContext context, float width, float height, ShapeOptions2 options) : base(context, width, height, options)
    {
    }

    internal override GraphicsPath CreatePath(RectangleF bounds)
    {
        PointF[] points;
        float left, top, width, height;
        GraphicsPath path = new GraphicsPath();
        // Position comes from the base's Left and Top, while only the size is taken from bounds.
        left = Left;
        top = Top;
        width = bounds.Width;
        height = bounds.Height;
        points = new PointF[7];
        switch (Context.Direction)
        {
            case 1:
            case 4:
                // The apex is at the top centre. For example, a 100 by 50 box at Left 10, Top 20
                // puts points[2] at (110, 52).
                points[0] = new PointF(left + 0.5f * width, top);
                points[1] = new PointF(left + 0.9f * width, top + 0.2f * height);
                points[2] = new PointF(left + width, top + 0.64f * height);
                points[3] = new PointF(left + 0.72f * width, top + height);
                points[4] = new PointF(left + 0.28f * width, top + height);
                points[5] = new PointF(left, top + 0.64f * height);
                points[6] = new PointF(left + 0.1f * width, top + 0.2f * height);
                break;
            case 2:
            case 3:
                // Vertical mirror of the other case: each y fraction f becomes 1 - f (0.64 to
                // 0.36, 0.2 to 0.8), so the flat edge is on top and the apex at the bottom.
                points[0] = new PointF(left + 0.28f * width, top);
                points[1] = new PointF(left + 0.72f * width, top);
                points[2] = new PointF(left + width, top + 0.36f * height);
                points[3] = new PointF(left + 0.9f * width, top + 0.8f * height);
                points[4] = new PointF(left + 0.5f * width, top + height);
                points[5] = new PointF(left + 0.1f * width, top + 0.8f * height);
                points[6] = new PointF(left, top + 0.36f * height);
                break;
        }
        // Seven edges are joined end to end, the last returning to points[0] before the figure is
        // closed.
        path.AddLine(points[0], points[1]);
        path.AddLine(points[1], points[2]);
        path.AddLine(points[2], points[3]);
        path.AddLine(points[3], points[4]);
        path.AddLine(points[4], points[5]);
        path.AddLine(points[5], points[6]);
        path.AddLine(points[6], points[0]);
        path.CloseFigure();
        return path;
    }

    internal override RectangleF GetInnerBounds(RectangleF bounds)
    {
        // Example: a 100 by 50 box at the origin becomes x 10, y 10, 80 by 30.
        float insetX = bounds.Width * 0.1f;
        float insetY = bounds.Height * 0.2f;
        bounds.X += insetX;
        bounds.Y += insetY;
        bounds.Width -= 2f * insetX;
        bounds.Height -= 2f * insetY;
        return base.GetInnerBounds(bounds);
    }

    /// <summary>
    /// Same outline as directions 1 and 4, but placed at bounds.X and bounds.Y. It is listed from
    /// the upper-right vertex down the right side, across the bottom and up the left side, ending
    /// at the top apex.
    /// </summary>
    internal static PointF[] GetVertices(RectangleF bounds)
    {
        PointF[] points;
        float left = bounds.X;
        float top = bounds.Y;
        float bottom = bounds.Y + bounds.Height;
        float centerX = left + bounds.Width / 2f;
        float width = bounds.Width;
        float height = bounds.Height;
        points = new PointF[7];
        points[0] = new PointF(left + width * 0.9f, top + height * 0.2f);
        points[1] = new PointF(left + width, top + height * 0.64f);
        points[2] = new PointF(left + width * 0.72f, bottom);
        points[3] = new PointF(left + width * 0.28f, bottom);
        // The left-side y values are copied from the right-side points so the outline stays
        // symmetric.
        points[4] = new PointF(left, points[1].Y);
        points[5] = new PointF(left + width * 0.1f, points[0].Y);
        points[6] = new PointF(centerX, top);
        return points;
    }
}
