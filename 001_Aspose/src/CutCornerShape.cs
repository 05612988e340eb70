/// <summary>
/// Builds a five-point polygon for a rectangle with one corner cut off, and narrows the area handed
/// to the base drawing routine. GetCutCornerPath picks which corner to cut from the static
/// RenderContext2.xau. Draw replaces the bounds by their lower 80% before calling base.Draw.
/// </summary>
internal sealed class CutCornerShape : ShapeBase
{
    internal CutCornerShape(RenderContext context, float left, float top, ShapeOptions2 options)
        : base(context, left, top, (ShapeObject)options) { }

    internal override System.Drawing.Drawing2D.GraphicsPath GetCutCornerPath(System.Drawing.RectangleF bounds)
    {
        System.Drawing.PointF[] points;
        float x = bounds.X;
        float y = bounds.Y;
        float width = bounds.Width;
        float height = bounds.Height;
        points = new System.Drawing.PointF[5];
        // Each cut is 20% of the width and height. Case 1 removes the top-left corner, 2 the
        // bottom-left, 3 the bottom-right and 4 the top-right. For bounds (0,0,100,50), case 1
        // runs from (20,0) round to (0,10). Any other value leaves all five points at (0,0).
        switch (RenderContext2.xau)
        {
            case 1:
                points[0] = new System.Drawing.PointF(x + 0.2f * width, y);
                points[1] = new System.Drawing.PointF(x + width, y);
                points[2] = new System.Drawing.PointF(x + width, y + height);
                points[3] = new System.Drawing.PointF(x, y + height);
                points[4] = new System.Drawing.PointF(x, y + 0.2f * height);
                break;
            case 2:
                points[0] = new System.Drawing.PointF(x, y);
                points[1] = new System.Drawing.PointF(x + width, y);
                points[2] = new System.Drawing.PointF(x + width, y + height);
                points[3] = new System.Drawing.PointF(x + 0.2f * width, y + height);
                points[4] = new System.Drawing.PointF(x, y + 0.8f * height);
                break;
            case 3:
                points[0] = new System.Drawing.PointF(x, y);
                points[1] = new System.Drawing.PointF(x + width, y);
                points[2] = new System.Drawing.PointF(x + width, y + 0.8f * height);
                points[3] = new System.Drawing.PointF(x + 0.8f * width, y + height);
                points[4] = new System.Drawing.PointF(x, y + height);
                break;
            case 4:
                points[0] = new System.Drawing.PointF(x, y);
                points[1] = new System.Drawing.PointF(x + 0.8f * width, y);
                points[2] = new System.Drawing.PointF(x + width, y + 0.2f * height);
                points[3] = new System.Drawing.PointF(x + width, y + height);
                points[4] = new System.Drawing.PointF(x, y + height);
                break;
        }
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        // AddPolygon closes the figure; in case 1 the closing edge back to the first point is the
        // cut itself.
        path.AddPolygon(points);
        return path;
    }

    internal override void Draw(System.Drawing.RectangleF bounds)
    {
        bounds = this.GetInnerBounds(bounds);
        base.Draw(bounds);
    }

    /// <summary>
    /// Drops the top 20% of the rectangle, keeping its width and bottom edge: (0,0,100,50) becomes
    /// (0,10,100,40).
    /// </summary>
    private System.Drawing.RectangleF GetInnerBounds(System.Drawing.RectangleF bounds)
    {
        float x = bounds.X;
        float y = bounds.Y + bounds.Height * 0.2f;
        return new System.Drawing.RectangleF(x, y, bounds.Width, bounds.Height * 0.8f);
    }
}
