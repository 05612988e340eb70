/*
 * Draws a four-sided shape with one corner moved by 20% of the height, chosen by buci.xau from 1
 * to 4. GetPath builds that polygon over the full bounds. DrawShape first shrinks the bounds to
 * 80% of their height, moving them down for cases 1 and 4, before passing them to
 * ShapeBase.DrawShape.
 */
using Aspose.Cells.Drawing;
using System.Drawing;
using System.Drawing.Drawing2D;

#nullable enable
internal sealed class SkewedRectangleShape : ShapeBase
{
    internal SkewedRectangleShape(RenderContext context, float left, float top, ShapeRenderer2 renderer) : base(context, left, top, (ShapeObject)renderer)
    {
    }

    internal override GraphicsPath? GetPath(RectangleF bounds)
    {
        float x;
        float y;
        float width;
        float height;
        x = bounds.X;
        y = bounds.Y;
        width = bounds.Width;
        height = bounds.Height;
        PointF[] points = new PointF[4];
        // Case 1 lowers the top-left corner, 2 raises the bottom-left, 3 raises the bottom-right
        // and 4 lowers the top-right; with a height of 50 the corner moves by 10. Any other value
        // leaves all four points at the origin.
        switch (buci.xau)
        {
            case 1:
                points[0] = new PointF(x, y + (0.2f * height));
                points[1] = new PointF(x + width, y);
                points[2] = new PointF(x + width, y + height);
                points[3] = new PointF(x, y + height);
                break;
            case 2:
                points[0] = new PointF(x, y);
                points[1] = new PointF(x + width, y);
                points[2] = new PointF(x + width, y + height);
                points[3] = new PointF(x, y + (0.8f * height));
                break;
            case 3:
                points[0] = new PointF(x, y);
                points[1] = new PointF(x + width, y);
                points[2] = new PointF(x + width, y + (0.8f * height));
                points[3] = new PointF(x, y + height);
                break;
            case 4:
                points[0] = new PointF(x, y);
                points[1] = new PointF(x + width, y + (0.2f * bounds.Height));
                points[2] = new PointF(x + width, y + height);
                points[3] = new PointF(x, y + height);
                break;
        }

        GraphicsPath path = new GraphicsPath();
        path.AddPolygon(points);
        return path;
    }

    internal override void DrawShape(RectangleF bounds)
    {
        bounds = AdjustBounds(bounds);
        base.DrawShape(bounds);
    }

    private RectangleF AdjustBounds(RectangleF bounds)
    {
        var x = bounds.X;
        var y = bounds.Y;
        switch (buci.xau)
        {
            case 1:
                x = bounds.X;
                y = bounds.Y + (0.2f * bounds.Height);
                break;
            case 4:
                x = bounds.X;
                y = bounds.Y + (0.2f * bounds.Height);
                break;
        }

        // With Y 0 and height 100, cases 1 and 4 give Y 20 and height 80, while other cases keep Y
        // 0 with height 80.
        return new RectangleF(x, y, bounds.Width, bounds.Height * 0.8f);
    }
}
