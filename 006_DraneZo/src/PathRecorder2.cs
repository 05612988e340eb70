using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Builds vector paths by adding shapes during parsing of graphic operators
/// </summary>
internal sealed class PathRecorder2 : PathFlattener
{
    /// <summary>
    /// Reference resource (path)
    /// </summary>
    private GraphicsPath2 path;

    /// <summary>
    /// Reference current shape
    /// </summary>
    private ClosedPath currentFigure;

    /// <summary>
    /// Reference current polygon
    /// </summary>
    private PointPath currentPolygon;

    /// <summary>
    /// PointsF of current polygon
    /// </summary>
    private List<PointF> currentPoints;

    public PathRecorder2()
    {
        path = new GraphicsPath2();
    }
    /// <summary>
    /// Used for quality of drawing. Smaller values produce sharper drawing of small graphical elements. Larger values avoid drawing
    /// of small graphical elements. Keep value in [0, 2] interval (it is about scale).
    /// </summary>
    internal static float MinSize = (float)0.65;

    /// <summary>
    /// Total build of path into resource (path)
    /// </summary>
    public GraphicsPath2 ExtractFigures(GraphicsPath source)
    {
        // Flatten reports whether the source used the non-zero winding rule; that choice becomes
        // Winding, otherwise even-odd (Alternate) filling.
        bool nonZero = Flatten(source);
        path.SetFillRule(nonZero ? FillMode.Winding : FillMode.Alternate);
        // An empty result yields null rather than an empty path, so callers must handle null.
        var result = path.GetChildCount() > 0 ? path : null;
        return result;
    }

    /// <summary>
    /// Close path
    /// </summary>
    public override void ClosePath()
    {
        // lastType 1 means line segments are pending in currentPoints; they must be turned into a
        // polygon before the figure is closed, or they would be lost.
        if (lastType == 1)
        {
            var polygon = new PointPath(currentPoints);
            currentFigure.AddChild(polygon);
            currentPoints = null;
        }

        currentFigure.SetClosed(true);
        path.AddChild(currentFigure);
        currentFigure = null;
    }

    /// <summary>
    /// Cubic Bezier curve
    /// </summary>
    public override void CubicTo(double x1, double y1, double x2, double y2, double x3, double y3)
    {
        // Pending line points become a polygon first so the figure keeps its children in drawing
        // order: lines, then this curve.
        if (lastType == 1)
        {
            var polygon = new PointPath(currentPoints);
            currentFigure.AddChild(polygon);
            currentPoints = null;
        }

        // The curve starts at lastPoint, the current point before this operator, so it joins the
        // previous segment.
        PathShape3 curve = new PathShape3(lastPoint, new PointF((float)x1, (float)y1), new PointF((float)x2, (float)y2), new PointF((float)x3, (float)y3));
        currentFigure.AddChild(curve);
    }

    /// <summary>
    /// Quadratic Bezier curve from the current point, added as a cubic one
    /// </summary>
    public override void QuadTo(double controlX, double controlY, double x, double y)
    {
        // Degree elevation: each cubic control point lies one third of the way from the quadratic
        // control point toward an end point. For start (0,0), control (3,3) and end (6,0), x1=2,
        // y1=2, x2=4, y2=2.
        double x1 = controlX + (CurrentX - controlX) / 3;
        double y1 = controlY + (CurrentY - controlY) / 3;
        double x2 = controlX + (x - controlX) / 3;
        double y2 = controlY + (y - controlY) / 3;
        CubicTo(x1, y1, x2, y2, x, y);
    }

    /// <summary>
    /// Adds a line segment to the current polygon
    /// </summary>
    public override void LineTo(double x, double y)
    {
        // After a move, a curve or a close (types 0, 2, 3) there is no open point list, so a new
        // one starts at the current point, which gives the first segment its start.
        bool startsPolygon = lastType == 0 || lastType == 2 || lastType == 3;
        if (startsPolygon)
        {
            currentPoints = new List<PointF>();
            currentPoints.Add(lastPoint);
        }

        currentPoints.Add(new PointF((float)x, (float)y));
    }

    /// <summary>
    /// Starts a new figure
    /// </summary>
    public override void MoveTo(double x, double y)
    {
        // Types 1 and 3 mean the previous figure holds content, so it is stored before a new
        // figure replaces it; a figure left by ClosePath is already null and is not re-added.
        bool hasFigure = lastType == 1 || lastType == 3;
        if (hasFigure)
        {
            bool hasPolygon = lastType == 1;
            if (hasPolygon)
            {
                var polygon = new PointPath(currentPoints);
                currentFigure.AddChild(polygon);
            }
            // currentPoints is cleared even without a polygon, so no stale points leak into the
            // next figure.
            currentPoints = null;
            path.AddChild(currentFigure);
        }

        currentFigure = new ClosedPath();
    }

    /// <summary>
    /// Finish building
    /// </summary>
    public override void ResetPosition()
    {
        // Pending points and a non-empty figure are flushed before the base reset, which may clear
        // the state that lastType reflects.
        bool hasPoints = currentPoints != null;
        if (hasPoints)
        {
            var polygon = new PointPath(currentPoints);
            currentFigure.AddChild(polygon);
        }

        // An empty figure, such as one made by a trailing MoveTo, is dropped rather than added.
        bool hasFigure = currentFigure != null && currentFigure.GetChildCount() > 0;
        if (hasFigure)
        {
            path.AddChild(currentFigure);
            currentFigure = null;
        }

        base.ResetPosition();
    }

    #region Utility methods

    /// <summary>
    /// Widens a tiny four-point polygon to a rectangle of the minimum size
    /// </summary>
    public static GraphicsPath2 CollapseTinyPath(GraphicsPath2 source)
    {
        // Applies only to a single figure whose only child is one four-point polygon; any other
        // shape is returned unchanged.
        if (source.GetChildCount() == 1 && ((ClosedPath)source[0]).GetChildCount() == 1 && ((ClosedPath)source[0])[0] is PointPath && ((PointPath)((ClosedPath)source[0])[0]).GetPoints().Count == 4)
        {
            var figure = (ClosedPath)source[0];
            var polygon = (PointPath)figure[0];
            // The int limits serve as starting extremes so the first point always replaces them.
            float minX = int.MaxValue;
            float maxX = -int.MaxValue;
            float minY = int.MaxValue;
            float maxY = -int.MaxValue;
            for (int index = 0; index < polygon.GetPoints().Count; index++)
            {
                if (polygon.GetPoints()[index].X < minX) minX = polygon.GetPoints()[index].X;
                if (polygon.GetPoints()[index].X >= maxX) maxX = polygon.GetPoints()[index].X;
                if (polygon.GetPoints()[index].Y < minY) minY = polygon.GetPoints()[index].Y;
                if (polygon.GetPoints()[index].Y >= maxY) maxY = polygon.GetPoints()[index].Y;
            }

            float width = maxX - minX;
            float height = maxY - minY;
            float smallest = (width < height) ? width : height;
            // Only the smaller side is widened, and only up to MinSize. For width 0.25 and height
            // 4, growX is 0.2.
            if (smallest < MinSize)
            {
                var bounds = new RectangleF(minX, minY, width, height);
                if (width < height)
                {
                    var growX = (MinSize - width) / 2;
                    // The width grows by twice growX, so it becomes 0.25 + 0.4 = 0.65, and the
                    // Offset then moves minX left by 0.2, keeping the shape centered.
                    bounds.Width += 2 * growX;
                    bounds.Offset(-growX, 0);
                }
                else
                {
                    var growY = (MinSize - height) / 2;
                    bounds.Height += 2 * growY;
                    bounds.Offset(0, -growY);
                }

                return GraphicsPath2.FromRectangle(bounds);
            }
        }

        return source;
    }
    #endregion
}
