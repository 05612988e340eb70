/*
 * Visitor that walks a shape's geometry and checks whether all its figures join into one
 * continuous path that ends where it began. It records the first point of the whole geometry, the
 * start of each figure and the end of the latest segment. Each later figure must start at the
 * previous end, and leaving the geometry checks the last end against the first point.
 */
using System;
using System.Drawing;

/// <summary>
/// Detecting whether a shape can be represented by a single curve.
/// </summary>
internal sealed class RectangleDetector : NodeVisitor
{
    #region field
    private PointF firstPoint;
    private PointF startPoint;
    private PointF lastPoint;
    private bool isGeometryStart;
    private bool isFigureStart;
    private bool isSingleCurve = true;
    #endregion

    /// <summary>
    /// Initializes a new instance of <see cref="RectangleDetector"/> class.
    /// </summary>
    private RectangleDetector()
    {
    }

    /// <summary>
    /// Tests whether the shape can use single curve to represent.
    /// </summary>
    /// <param name="shape">Shape</param>
    /// <returns><code>bool</code> value represents whether can use a single curve to show.</returns>
    public static bool IsRectangle(ShapeGeometry shape)
    {
        RectangleDetector tester = new RectangleDetector();

        shape.Apply(tester);

        // True when the path is one joined loop or when the shape itself reports closed, so a
        // closed shape passes even if its figures don't join.
        return tester.isSingleCurve || shape.IsClosed();
    }

    public override void Visit(ShapeGeometry geom)
    {
        this.isGeometryStart = true;
    }

    public override void OnBeginFigure(GeometryPath line)
    {
        this.isFigureStart = true;
    }


    public override void Visit(PointPath poly)
    {
        // Empty point paths are skipped and leave both start flags set for the next segment.
        if (poly.GetPoints().Count <= 0)
            return;

        if (this.isGeometryStart)
        {
            this.firstPoint = (PointF)poly.GetPoints()[0];
            this.startPoint = this.firstPoint;
        }

        // Only the first segment of each figure after the first is checked for continuity; both
        // flags are cleared below, so later segments in the same figure are not checked.
        if (this.isFigureStart && (!this.isGeometryStart))
        {
            this.startPoint = (PointF)poly.GetPoints()[0];
            this.isSingleCurve &= AreSamePoint(this.lastPoint, this.startPoint);
        }

        this.isGeometryStart = false;
        this.isFigureStart = false;

        this.lastPoint = (PointF)poly.GetPoints()[poly.GetPoints().Count - 1];
    }

    public override void Visit(BezierSegment2 curve)
    {

        if (this.isGeometryStart)
        {
            this.firstPoint = curve.gmr().GetStartPoint();
            this.startPoint = this.firstPoint;
        }

        if (this.isFigureStart && (!this.isGeometryStart))
        {
            this.startPoint = curve.gmr().GetStartPoint();

            this.isSingleCurve &= AreSamePoint(this.lastPoint, this.startPoint);
        }

        this.isGeometryStart = false;
        this.isFigureStart = false;

        this.lastPoint = curve.gmr().GetEndPoint();
    }

    public override void OnEndFigure(GeometryPath geom)
    {

        // A closed figure ends at its own start, so the next continuity check compares against
        // that start point.
        if (geom.Closed())
        {
            this.lastPoint = this.startPoint;
        }
    }

    public override void Leave(ShapeGeometry geom)
    {
        // Final check that the path ends where the geometry began.
        this.isSingleCurve &= AreSamePoint(this.lastPoint, this.firstPoint);
    }

    private bool AreSamePoint(PointF start, PointF end)
    {
        // Coordinates are compared after rounding to four decimals, so 2.00001 and 2.00003 match
        // while 2.0001 and 2.0002 do not.
        return ((Math.Round(start.X, 4)) == (Math.Round(end.X, 4)) &&
            (Math.Round(start.Y, 4)) == (Math.Round(end.Y, 4)));
    }
}
