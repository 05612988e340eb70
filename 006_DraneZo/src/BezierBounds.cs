/*
 * Computes the tight axis-aligned bounding rectangle of a cubic Bezier curve, given either as four
 * points or taken from a QuadShape. The curve's extremes lie where its derivative in x or in y is
 * zero, so FindExtrema builds the quadratic derivative coefficients for each axis and AddRoots
 * stores the parameters t between 0 and 1 in roots. CollectPoints then evaluates the curve at
 * those parameters and adds both end points, and GetBoundingRectangle takes the minimum and
 * maximum coordinates. rootCount is instance state that each GetBounds call resets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Calculates the bounding rectangle of Bezier curves.
/// </summary>
internal sealed class BezierBounds
{
    private int rootCount;
    /// <summary>
    /// There are at most two roots per axis over two axes, so four slots always suffice.
    /// </summary>
    private double[] roots = new double[4];

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public BezierBounds()
    {
    }

    /// <summary>
    /// Calculates Bounding Box of a Bezier curve with its control points.
    /// </summary>
    /// <param name="shape">The shape holding the curve to calculate.</param>
    /// <returns>The Bounded Rectangle</returns>
    public RectangleF GetBounds(QuadShape shape)
    {
        // A null shape gives RectangleF.Empty rather than an exception.
        if (shape == null)
        {
            return RectangleF.Empty;
        }

        CubicCurve curve = shape.GetShape();
        return GetBounds(curve.GetStart(), curve.GetControl1(), curve.GetControl2(), curve.GetEnd());
    }

    /// <summary>
    /// Calculates Bounding Box of a Bezier curve with its control points.
    /// </summary>
    /// <param name="start">Start point</param>
    /// <param name="control1">First control point</param>
    /// <param name="control2">Second control point</param>
    /// <param name="end">End point</param>
    /// <returns>The Bounded Rectangle</returns>
    public RectangleF GetBounds(PointF start, PointF control1, PointF control2, PointF end)
    {
        // When all four points coincide the curve is a single point, so a zero-size rectangle at
        // that point is returned without solving anything.
        if (start == control1 && start == control2 && start == end)
        {
            return new RectangleF(start, SizeF.Empty);
        }

        // Reset before solving so that roots from a previous call are not reused.
        rootCount = 0;
        FindExtrema(start, control1, control2, end);
        List<PointF> points = CollectPoints(start, control1, control2, end);
        return GetBoundingRectangle(points);
    }

    /// <summary>
    /// Calculates Bezier's value with t by one-dim.
    /// </summary>
    /// <param name="pa">Start point</param>
    /// <param name="pb">First control point</param>
    /// <param name="pc">Second control point</param>
    /// <param name="pd">End point</param>
    /// <param name="t">The parameter t</param>
    /// <returns>The coordinate at <c>t</c></returns>
    private static double EvaluateBezier(double pa, double pb, double pc, double pd, double t)
    {
        // The cubic Bernstein form expanded into powers of t; at t = 0 it gives pa and at t = 1 it
        // gives pd. Example: pa = 0, pb = 10, pc = 10, pd = 0 at t = 0.5 gives -30·0.25 + 30·0.5 =
        // 7.5.
        return (pd - 3d * pc + 3d * pb - pa) * Math.Pow(t, 3) + (3d * pc - 6d * pb + 3d * pa) * Math.Pow(t, 2) +
            (3d * pb - 3d * pa) * t + pa;
    }

    /// <summary>
    /// Calculates A of Quadratic equation "Ax^2 + Bx + C = 0" calculated by derivative of Bezier's function, x corresponds with t.
    /// </summary>
    /// <param name="pa">Coordinate of the start point</param>
    /// <param name="pb">Coordinate of the first control point</param>
    /// <param name="pc">Coordinate of the second control point</param>
    /// <param name="pd">Coordinate of the end point</param>
    /// <returns>A of the quadratic equation.</returns>
    private static double GetQuadraticA(double pa, double pb, double pc, double pd)
    {
        // The derivative of the expanded cubic is 3(pd - 3pc + 3pb - pa)t² + 2(3pc - 6pb + 3pa)t +
        // (3pb - 3pa); this is its t² coefficient, and GetQuadraticB and GetQuadraticC return the
        // other two.
        return 3d * pd - 9d * pc + 9d * pb - 3d * pa;
    }

    /// <summary>
    /// Calculates B of Quadratic equation "Ax^2 + Bx + C = 0" calculated by derivative of Bezier's function, x corresponds with t.
    /// </summary>
    /// <param name="pa">Coordinate of the start point</param>
    /// <param name="pb">Coordinate of the first control point</param>
    /// <param name="pc">Coordinate of the second control point</param>
    /// <returns>B of the quadratic equation.</returns>
    private static double GetQuadraticB(double pa, double pb, double pc)
    {
        return 6d * pc - 12d * pb + 6d * pa;
    }

    /// <summary>
    /// Calculates C of Quadratic equation "Ax^2 + Bx + C = 0" calculated by derivative of Bezier's function, x corresponds with t.
    /// </summary>
    /// <param name="pa">Coordinate of the start point</param>
    /// <param name="pb">Coordinate of the first control point</param>
    /// <returns>C of the quadratic equation.</returns>
    private static double GetQuadraticC(double pa, double pb)
    {
        return 3d * pb - 3d * pa;
    }

    /// <summary>
    /// Calculates the value of B^2 - 4AC.
    /// </summary>
    /// <param name="pa">Coefficient of "x^2"</param>
    /// <param name="pb">Coefficient of "x"</param>
    /// <param name="pc">Constant coefficient</param>
    /// <returns>The value of <c>pb^2 - 4*pa*pc</c></returns>
    private static double GetDiscriminant(double pa, double pb, double pc)
    {
        return Math.Pow(pb, 2) - 4d * pa * pc;
    }

    /// <summary>
    /// Calculates one solution of quadratic equation "Ax^2 + Bx + C = 0"
    /// </summary>
    /// <param name="pa">Coefficient of "x^2"</param>
    /// <param name="pb">Coefficient of "x"</param>
    /// <param name="pc">Constant coefficient</param>
    /// <param name="plus">Whether the square root of the discriminant is added or subtracted</param>
    /// <returns>The solution of the quadratic equation</returns>
    private static double SolveQuadratic(double pa, double pb, double pc, bool plus)
    {
        double delta = GetDiscriminant(pa, pb, pc);
        // Divides by 2·pa, so callers must rule out pa = 0 first, which AddRoots does before
        // calling.
        return (-pb + Math.Sqrt(delta) * (plus ? 1d : -1d)) / (2d * pa);
    }

    /// <summary>
    /// Calculates the parameters of the curve's extrema in both dimensions; the values within the range are added to the roots array.
    /// </summary>
    /// <param name="start">Start point</param>
    /// <param name="control1">First control point</param>
    /// <param name="control2">Second control point</param>
    /// <param name="end">End point</param>
    private void FindExtrema(PointF start, PointF control1, PointF control2, PointF end)
    {
        double[] xCoefficients =
            {
                GetQuadraticA(start.X, control1.X, control2.X, end.X),
                GetQuadraticB(start.X, control1.X, control2.X), GetQuadraticC(start.X, control1.X)
            };

        double[] yCoefficients =
            {
                GetQuadraticA(start.Y, control1.Y, control2.Y, end.Y),
                GetQuadraticB(start.Y, control1.Y, control2.Y), GetQuadraticC(start.Y, control1.Y)
            };

        // Example: start (0,0), control1 (0,10), control2 (10,10), end (10,0). For x the
        // coefficients are (-60, 60, 0), giving t = 0 and t = 1; for y they are (0, -60, 30), the
        // linear case, giving t = 0.5. The roots give the points (0,0), (10,0) and (5,7.5), so the
        // result is the rectangle at (0,0) of size 10 by 7.5.
        AddRoots(xCoefficients[0], xCoefficients[1], xCoefficients[2]);
        AddRoots(yCoefficients[0], yCoefficients[1], yCoefficients[2]);
    }

    private List<PointF> CollectPoints(PointF start, PointF control1, PointF control2, PointF end)
    {
        List<PointF> points = new List<PointF>();
        // End points are always included because an extreme of the curve may lie at an end, where
        // the derivative need not be zero.
        points.Add(start);
        points.Add(end);

        for (int index = 0; index < rootCount; index++)
        {
            double t = roots[index];
            double x = EvaluateBezier(start.X, control1.X, control2.X, end.X, t);
            double y = EvaluateBezier(start.Y, control1.Y, control2.Y, end.Y, t);
            // Coordinates are computed in double and narrowed to float only when stored.
            PointF point = new PointF((float)x, (float)y);
            points.Add(point);
        }

        return points;
    }

    private static RectangleF GetBoundingRectangle(List<PointF> points)
    {
        // Starting from the extreme float values lets the first point set all four bounds; the
        // list always holds at least the two end points, so these starting values never reach the
        // result.
        float minX = Single.MaxValue;
        float minY = Single.MaxValue;
        float maxX = Single.MinValue;
        float maxY = Single.MinValue;
        foreach (PointF point in points)
        {
            minX = Math.Min(point.X, minX);
            minY = Math.Min(point.Y, minY);
            maxX = Math.Max(point.X, maxX);
            maxY = Math.Max(point.Y, maxY);
        }

        return new RectangleF(minX, minY, maxX - minX, maxY - minY);
    }

    private void AddRoots(double a, double b, double c)
    {
        double delta = GetDiscriminant(a, b, c);
        // A negative discriminant means no real root, so that axis adds no extremum; when a is
        // zero the discriminant equals b², so the linear case below is still reached.
        if (delta < 0d)
        {
            return;
        }

        if (a == 0d)
        {
            // With a and b both zero the derivative is constant, so that coordinate has no
            // extremum inside the curve.
            if (b != 0d)
            {
                AddRoot(-c / b);
            }

            return;
        }

        // A zero discriminant gives one double root, which is stored once instead of twice.
        if (delta == 0d)
        {
            AddRoot(SolveQuadratic(a, b, c, true));
            return;
        }

        AddRoot(SolveQuadratic(a, b, c, true));
        AddRoot(SolveQuadratic(a, b, c, false));
    }

    private void AddRoot(double t)
    {
        // Parameters outside 0 to 1 lie beyond the curve's end points and are dropped; 0 and 1
        // themselves are kept.
        if (t < 0d || 1d < t)
        {
            return;
        }

        roots[rootCount] = t;
        rootCount++;
    }
}
