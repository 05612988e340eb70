/*
 * Holds a line segment's two end points and builds it as a GraphicsPath, moved so that the
 * segment's bounding box starts at the source shape's left and top.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class LineSegmentShape : ShapeGeometry5
{
    private PointF startPoint;
    private PointF endPoint;
    public LineSegmentShape() { }
    public PointF GetStartPoint()
    {
        return startPoint;
    }

    public void SetStartPoint(PointF point)
    {
        startPoint = point;
    }

    public PointF GetEndPoint()
    {
        return endPoint;
    }

    public void SetEndPoint(PointF point)
    {
        endPoint = point;
    }

    public override GraphicsPath BuildPath(RectangleF bounds, bool firstFlag, bool secondFlag)
    {
        GraphicsPath path = new GraphicsPath();
        path.AddLine(GetStartPoint(), GetEndPoint());
        RectangleF pathBounds = RectangleHelper.GetBounds(path);
        Matrix matrix = new Matrix();
        // For a segment from (5,5) to (10,10) and a source at Left 3, Top 4, the path's bounds
        // start at (5,5), so the path moves by (-2,-1); without a source shape it stays where it
        // is.
        if (SourceShape != null)
        {
            matrix.Translate(SourceShape.Left - pathBounds.Left, SourceShape.Top - pathBounds.Top);
        }

        path.Transform(matrix);
        return path;
    }
}
