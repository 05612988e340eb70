/*
 * Builds a closed eleven-point polygon path inside a box whose size comes from the passed bounds
 * but whose top-left corner comes from the builder's own Left and Top. RenderContext2.Direction
 * picks one of four layouts. Layout 1 is the base. Layout 2 flips it top-to-bottom (y becomes 1 −
 * y), layout 4 flips it left-to-right (x becomes 1 − x), and layout 3 flips both ways. The static
 * GetPolygonPoints works apart from any instance state. It returns seven of layout 1's eleven
 * points, measured from the bounds' own corner.
 */
using System.Drawing;

internal sealed class ArrowShapeBuilder : ShapeBase
{
    internal ArrowShapeBuilder(RenderContext context, float width, float height, ShapeOptions2 options) : base(context, width, height, (ShapeObject)options) { }

    /// <summary>
    /// 路径生成
    /// </summary>
    internal override System.Drawing.Drawing2D.GraphicsPath CreatePath(System.Drawing.RectangleF bounds)
    {
        // The caller owns the returned path and must dispose it, since GraphicsPath is
        // IDisposable.
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
        // Only the size is read from bounds. A bounds offset is ignored here, so the shape is
        // placed by Left and Top.
        float left = Left;
        float top = Top;
        float width = bounds.Width;
        float height = bounds.Height;
        // Each entry is a fraction of width and height added to the corner. Example: left 10, top
        // 20, width 100, height 50 puts layout 1's point 4 (0.77, 0.56) at (87, 48).
        PointF[] array = new PointF[11];
        // For any Direction outside 1 to 4, no case assigns the array. All eleven points stay at
        // (0,0), so the polygon collapses to a single point.
        switch (RenderContext2.Direction)
        {
            case 1:
                array[0] = new PointF(left, top + 0.18f * height);
                array[1] = new PointF(left + 0.4f * width, top);
                array[2] = new PointF(left + 0.6f * width, top + 0.28f * height);
                array[3] = new PointF(left + 0.51f * width, top + 0.32f * height);
                array[4] = new PointF(left + 0.77f * width, top + 0.56f * height);
                array[5] = new PointF(left + 0.7f * width, top + 0.6f * height);
                array[6] = new PointF(left + width, top + height);
                array[7] = new PointF(left + 0.47f * width, top + 0.7f * height);
                array[8] = new PointF(left + 0.59f * width, top + 0.65f * height);
                array[9] = new PointF(left + 0.24f * width, top + 0.46f * height);
                array[10] = new PointF(left + 0.35f * width, top + 0.4f * height);
                break;
            // This case is layout 1 mirrored vertically. For example, layout 1's (0, 0.18) becomes
            // (0, 0.82) here at index 6, and the point order is rotated to match.
            case 2:
                array[0] = new PointF(left + width, top);
                array[1] = new PointF(left + 0.7f * width, top + 0.4f * height);
                array[2] = new PointF(left + 0.77f * width, top + 0.44f * height);
                array[3] = new PointF(left + 0.51f * width, top + 0.68f * height);
                array[4] = new PointF(left + 0.6f * width, top + 0.72f * height);
                array[5] = new PointF(left + 0.4f * width, top + height);
                array[6] = new PointF(left, top + 0.82f * height);
                array[7] = new PointF(left + 0.35f * width, top + 0.6f * height);
                array[8] = new PointF(left + 0.24f * width, top + 0.54f * height);
                array[9] = new PointF(left + 0.59f * width, top + 0.35f * height);
                array[10] = new PointF(left + 0.47f * width, top + 0.3f * height);
                break;
            // This case mirrors layout 1 both ways. Layout 1's far corner (1,1) becomes (0,0), and
            // its (0.7, 0.6) becomes (0.3, 0.4).
            case 3:
                array[0] = new PointF(left, top);
                array[1] = new PointF(left + 0.3f * width, top + 0.4f * height);
                array[2] = new PointF(left + 0.23f * width, top + 0.44f * height);
                array[3] = new PointF(left + 0.49f * width, top + 0.68f * height);
                array[4] = new PointF(left + 0.4f * width, top + 0.72f * height);
                array[5] = new PointF(left + 0.6f * width, top + height);
                array[6] = new PointF(left + width, top + 0.82f * height);
                array[7] = new PointF(left + 0.65f * width, top + 0.6f * height);
                array[8] = new PointF(left + 0.76f * width, top + 0.54f * height);
                array[9] = new PointF(left + 0.41f * width, top + 0.35f * height);
                array[10] = new PointF(left + 0.53f * width, top + 0.3f * height);
                break;
            // This case mirrors layout 1 horizontally only. Layout 1's (0, 0.18) becomes (1,
            // 0.18), and its (0.4, 0) becomes (0.6, 0).
            case 4:
                array[0] = new PointF(left + width, top + 0.18f * height);
                array[1] = new PointF(left + 0.6f * width, top);
                array[2] = new PointF(left + 0.4f * width, top + 0.28f * height);
                array[3] = new PointF(left + 0.49f * width, top + 0.32f * height);
                array[4] = new PointF(left + 0.23f * width, top + 0.56f * height);
                array[5] = new PointF(left + 0.3f * width, top + 0.6f * height);
                array[6] = new PointF(left, top + height);
                array[7] = new PointF(left + 0.53f * width, top + 0.7f * height);
                array[8] = new PointF(left + 0.41f * width, top + 0.65f * height);
                array[9] = new PointF(left + 0.76f * width, top + 0.46f * height);
                array[10] = new PointF(left + 0.65f * width, top + 0.4f * height);
                break;
        }
        graphicsPath.AddPolygon(array);
        graphicsPath.CloseFigure();
        return graphicsPath;
    }

    /// <summary>
    /// The four inner notch points of layout 1 are dropped: (0.51,0.32), (0.7,0.6), (0.59,0.65) and
    /// (0.35,0.4). The remaining seven outer corners are listed in the opposite winding. Unlike
    /// CreatePath, the corner comes from bounds.X and bounds.Y and Direction is ignored.
    /// </summary>
    internal static System.Drawing.PointF[] GetPolygonPoints(System.Drawing.RectangleF bounds)
    {
        float x = bounds.X;
        float y = bounds.Y;
        float right = bounds.X + bounds.Width;
        float bottom = bounds.Y + bounds.Height;
        float width = bounds.Width;
        float height = bounds.Height;
        return new PointF[7]
        {
    new PointF(x + 0.4f * width, y),
    new PointF(x, y + 0.18f * height),
    new PointF(x + 0.24f * width, y + 0.46f * height),
    new PointF(x + 0.47f * width, y + 0.7f * height),
    new PointF(right, bottom),
    new PointF(x + 0.77f * width, y + 0.56f * height),
    new PointF(x + 0.6f * width, y + 0.28f * height)
        };
    }
}
