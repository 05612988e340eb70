/*
 * Computes an axis-aligned bounding rectangle for a GraphicsPath2. GetBounds makes a fresh
 * calculator and passes it to path.Accept, which calls the visit methods below; each of those
 * feeds points to Include, which widens the running min and max.
 */
using System;
using System.Drawing;

internal sealed class BoundsCalculator : NodeVisitor8
{
    /// <summary>
    /// All four extremes start at zero, so the result always spans the origin: the points (2,3) and
    /// (5,7) give X 0, Y 0, width 5, height 7.
    /// </summary>
    private float minX;
    private float minY;
    private float maxX;
    private float maxY;

    public static RectangleF GetBounds(GraphicsPath2 path)
    {
        BoundsCalculator calculator = new BoundsCalculator();
        path.Accept(calculator);
        return new RectangleF(calculator.minX, calculator.minY, calculator.maxX - calculator.minX, calculator.maxY - calculator.minY);
    }

    public override void VisitUby(PointPath path)
    {
        int index = 0;
        while (index < path.GetPoints().Count)
        {
            PointF point = path.GetPoints()[index];
            Include(point);
            index++;
        }
    }

    /// <summary>
    /// Includes all four control points of the cubic. A Bezier curve lies inside the hull of its
    /// control points, so the box contains the curve, though it may be larger than it.
    /// </summary>
    public override void VisitWzo(PathShape3 shape)
    {
        CubicBezier curve = shape.GetGeometry();
        Include(curve.GetStartPoint());
        curve = shape.GetGeometry();
        Include(curve.GetControlPoint1());
        curve = shape.GetGeometry();
        Include(curve.GetControlPoint2());
        curve = shape.GetGeometry();
        Include(curve.GetEndPoint());
    }

    private void Include(PointF point)
    {
        if (point.X > maxX)
        {
            maxX = point.X;
        }
        if (point.Y > maxY)
        {
            maxY = point.Y;
        }
        if (point.X < minX)
        {
            minX = point.X;
        }
        if (point.Y < minY)
        {
            minY = point.Y;
        }
    }
}
