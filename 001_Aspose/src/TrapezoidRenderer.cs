/*
 * Draws a four-sided shape whose narrow side is chosen by RenderContext2.xau, and narrows the text
 * area to the middle of the box.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TrapezoidRenderer : ShapeBase
{
    internal TrapezoidRenderer(RenderContext aclRect, float nOutline, float strokeWidth, ShapeRenderer2 graphicsPath)
        : base(aclRect, nOutline, strokeWidth, (ShapeObject)graphicsPath)
    {
    }

    internal override GraphicsPath GetPath(RectangleF rc)
    {
        float left = rc.X;
        float top = rc.Y;
        float width = rc.Width;
        float height = rc.Height;
        PointF[] points = new PointF[4];
        // xau 1 or 4 gives a full-width top with the bottom inset 20% on each side, e.g. (0, 0,
        // 100, 50) becomes (0,0), (100,0), (80,50), (20,50). xau 2 or 3 mirrors this vertically.
        switch (RenderContext2.xau)
        {
        case 1:
        case 4:
            points[0] = new PointF(left, top);
            points[1] = new PointF(left + width, top);
            points[2] = new PointF(left + 0.8f * width, top + height);
            points[3] = new PointF(left + 0.2f * width, top + height);
            break;
        case 2:
        case 3:
            points[0] = new PointF(left + rc.Width * 0.2f, top);
            points[1] = new PointF(left + width * 0.8f, top);
            points[2] = new PointF(left + width, top + height);
            points[3] = new PointF(left, top + height);
            break;
        }
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddPolygon(points);
        return graphicsPath;
    }

    internal override void lyf(RectangleF value)
    {
        value = AdjustTextBounds(value);
        base.lyf(value);
    }

    private RectangleF AdjustTextBounds(RectangleF wrap)
    {
        // Text keeps the full height but starts a fifth of the width in and spans 60%, matching
        // the 20% insets, e.g. x 0 and width 100 give x 20 and width 60.
        float left = wrap.X + wrap.Width / 5f;
        float top = wrap.Y;
        return new RectangleF(left, top, 0.6f * wrap.Width, wrap.Height);
    }
}
