/*
 * Draws a rectangular marker. ToGraphicsPath outlines a rectangle as a four-point polygon, and
 * Render shrinks the target to its central half before passing it to the base renderer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class RectangleMarker : ShapeBase
{
    internal RectangleMarker(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, (ShapeObject)options) { }

    internal override GraphicsPath ToGraphicsPath(RectangleF rect)
    {
        PointF[] points;
        float left = rect.X;
        float top = rect.Y;
        float width = rect.Width;
        float height = rect.Height;
        // The corners run top-left, top-right, bottom-right, bottom-left, and the polygon closes
        // back to the first corner.
        points = new PointF[4];
        points[0] = new PointF(left, top);
        points[1] = new PointF(left + width, top);
        points[2] = new PointF(left + width, top + height);
        points[3] = new PointF(left, top + height);
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddPolygon(points);
        return graphicsPath;
    }

    internal override void Render(RectangleF rect)
    {
        rect = this.ShrinkToCenter(rect);
        base.Render(rect);
    }

    /// <summary>
    /// Keeps the center and halves each side: (0, 0, 100, 40) becomes (25, 10, 50, 20).
    /// </summary>
    private RectangleF ShrinkToCenter(RectangleF rect)
    {
        float left = rect.X + rect.Width / 4f;
        float top = rect.Y + rect.Height / 4f;
        return new RectangleF(left, top, rect.Width / 2f, rect.Height / 2f);
    }

    /// <summary>
    /// Returns three points on the vertical center line: the middle of the top edge, the center,
    /// and the middle of the bottom edge.
    /// </summary>
    internal static PointF[] GetEdgeMidpoints(RectangleF rect)
    {
        float x = rect.X;
        float y = rect.Y;
        float bottom = rect.Y + rect.Height;
        float midX = x + rect.Width / 2f;
        float midY = y + rect.Height / 2f;
        return new PointF[]
        {
            new PointF(midX, y),
            new PointF(midX, midY),
            new PointF(midX, bottom)
        };
    }
}
