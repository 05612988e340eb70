/*
 * Builds closed GraphicsPath2 shapes, either a polygon from given points or one of four rectangle
 * variants. Each rectangle method creates a result, adds one ClosedPath to it, and fills that path
 * with segments from an ArcPathBuilder made from the rectangle. The variants differ only in the
 * builder constructor used and in an optional PointPath child. That child carries the builder's
 * start point, preceded by its corner point in the dual-edge form.
 */
using System.Drawing;

/// <summary>
/// Class for some geometry operations
/// </summary>
internal static class ShapeGeometry
{
    /// <summary>
    /// Собирает GraphicsPath из прямоугольника
    /// </summary>
    internal static GraphicsPath2 CreateRectangleShape(RectangleF rc, float m, float resolutionY)
    {
        // The closed path is attached to the result before segments are added, so the result and
        // the caller share the same path object.
        GraphicsPath2 result = new GraphicsPath2();
        ClosedPath path = new ClosedPath();
        result.AddChild(path);
        ArcPathBuilder builder = new ArcPathBuilder(rc, m, resolutionY);
        path.AddSegments(builder);
        PointPath points = new PointPath();
        // The builder's start point goes into a separate point child after the segments; only this
        // variant and the dual-edge one add such a child.
        points.GetPoints().Add(builder.StartPoint());
        path.AddChild(points);
        return result;
    }

    internal static GraphicsPath2 CreatePolygon(PointF[] points)
    {
        GraphicsPath2 result = new GraphicsPath2();
        // The closed path is built straight from the polyline points, with no arc builder
        // involved.
        ClosedPath path = ClosedPath.FromPolyline(points);
        result.AddChild(path);
        return result;
    }

    /// <summary>
    /// Gets GraphicsPath for Rectangle
    /// </summary>
    internal static GraphicsPath2 CreateRectangleOutline(RectangleF rc, float m, float resolutionY)
    {
        GraphicsPath2 result = new GraphicsPath2();
        ClosedPath path = new ClosedPath();
        result.AddChild(path);
        // The same builder arguments as CreateRectangleShape, but no point child is added, so the
        // result holds segments only.
        ArcPathBuilder builder = new ArcPathBuilder(rc, m, resolutionY);
        path.AddSegments(builder);
        return result;
    }

    /// <summary>
    /// Gets GraphicsPath for Rectangle
    /// </summary>
    internal static GraphicsPath2 CreateRectangle(RectangleF rc)
    {
        GraphicsPath2 result = new GraphicsPath2();
        ClosedPath path = new ClosedPath();
        result.AddChild(path);
        // This builder is given only the rectangle, with no m or resolution arguments, unlike the
        // other three rectangle methods.
        ArcPathBuilder builder = new ArcPathBuilder(rc);
        path.AddSegments(builder);
        return result;
    }

    /// <summary>
    /// Gets GraphicsPath for Rectangle
    /// </summary>
    internal static GraphicsPath2 CreateRectangleDualEdge(RectangleF rc, float m, float resolutionY)
    {
        GraphicsPath2 result = new GraphicsPath2();
        ClosedPath path = new ClosedPath();
        result.AddChild(path);
        ArcPathBuilder builder = new ArcPathBuilder(rc, m, resolutionY);
        path.AddSegments(builder);
        PointPath points = new PointPath();
        // The corner point is added before the start point, so the point child holds exactly two
        // points in that order.
        points.GetPoints().Add(builder.GetCornerPoint());
        points.GetPoints().Add(builder.StartPoint());
        path.AddChild(points);
        return result;
    }
}
