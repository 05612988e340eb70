using System;
using System.Drawing;

/// <summary>
/// The static bezier math class.
/// </summary>
internal static class BezierMath
{
    /// <summary>
    /// Gauss-Legendre abscissas.
    /// </summary>
    private static readonly double[,] cubicParametersAbscissas;

    /// <summary>
    /// Gauss-Legendre weights.
    /// </summary>
    private static readonly double[,] cubicParametersWeights;

    /// <summary>
    /// Binomial coefficients.
    /// </summary>
    private static readonly double[,] eqAPow;

    /// <summary>
    /// Gets the magnitude of the first derivative of a bezier curve.
    /// </summary>
    /// <param name="pointsX">Control points x[].</param>
    /// <param name="pointsY">Control points y[].</param>
    /// <param name="z">Relative position.</param>
    /// <returns>The speed along the curve.</returns>
    private static double CubicLength(float[] pointsX, float[] pointsY, double z)
    {
        // These are the first derivatives of x and y at z. Their Euclidean norm is the speed that
        // the length integral sums.
        double x = Function(1d, z, pointsX);
        double y = Function(1d, z, pointsY);

        return Math.Sqrt((x) * (x) + (y) * (y));
    }

    /// <summary>
    /// Gauss-Legendre integration of the curve length.
    /// </summary>
    /// <param name="x">Control points x[]</param>
    /// <param name="y">Control points y[]</param>
    /// <param name="a">Relative position.</param>
    /// <returns>Bezier curve length up to the position.</returns>
    private static double CubicGaussLegendreLength(float[] x, float[] y, double a)
    {
        // The value 20 selects the row of the abscissa and weight tables. Those tables must have
        // at least 21 rows, and row 20 must hold at least 20 entries.
        const int m = 20;
        // The nodes are mapped from [-1, 1] onto [0, a], and the sum is scaled by a/2. Example:
        // with a = 1, node 0 maps to 0.5.
        double a2 = a / 2.0;
        double n = 0.0;
        for (int i = 0; i < m; i++)
        {
            double x2 = (a2 * cubicParametersAbscissas[m, i]) + a2;
            n += cubicParametersWeights[m, i] * CubicLength(x, y, x2);
        }

        return a2 * n;
    }

    /// <summary>
    /// Evaluates the n-th derivative of a bezier curve.
    /// </summary>
    /// <param name="n">The derivative order.</param>
    /// <param name="z">The relative position.</param>
    /// <param name="p">The control points of a bezier curve.</param>
    /// <returns>The value of the derivative.</returns>
    private static double Function(double n, double z, float[] p)
    {
        // b is the curve degree, so four control points give b = 3. A single control point yields
        // 0 for any n.
        int b = p.Length - 1;

        if (b == 0)
        {
            return 0;
        }

        double s;

        // This is the Bernstein form. eqAPow must hold binomial coefficients up to row b.
        if (n == 0)
        {
            s = 0;
            for (int k = 0; k <= b; k++)
            {
                s += eqAPow[b, k] * Math.Pow(1 - z, b - k) *
                        Math.Pow(z, k) * p[k];
            }

            return s;
        }
        else
        {
            // The derivative of a degree-b curve is a degree b-1 curve with points
            // b*(p[i+1]-p[i]). The recursion lowers n until it reaches 0. Example: {0,1,3,6}
            // becomes {3,6,9}.
            float[] n1 = new float[b];
            for (int i = 0; i < b; i++)
            {
                n1[i] = b * (p[i + 1] - p[i]);
            }

            return Function(n - 1d, z, n1);
        }
    }

    /// <summary>
    /// Searches the relative position at which the curve reaches the desired length.
    /// </summary>
    /// <param name="desiredLength">The desired length.</param>
    /// <param name="iterationsLength">The total length of the curve.</param>
    /// <param name="f">Length function delegate.</param>
    /// <returns>The relative position.</returns>
    private static double NewtonRaphson(double desiredLength, double iterationsLength, System.Func<double, double> f)
    {
        // This is a step search, not a derivative-based update. It tries z+dY, then z-dY, keeps
        // whichever lowers the relative error, and otherwise halves dY. z2 starts at 1, so the
        // first improving step is always accepted.
        double z2 = 1;
        // The initial guess assumes length grows linearly with the parameter. Example: 25 out of a
        // total of 100 starts at z = 0.25. A zero total gives NaN or infinity, not an exception.
        double z = desiredLength / iterationsLength;
        double dY = (desiredLength - f(z)) / iterationsLength;
        int maxLoop = 0;
        // The loop stops once the error is at most 10% of the total length.
        while ((z2 > .1))
        {
            double y = f(z + dY);
            double x = Math.Abs(desiredLength - y) / iterationsLength;
            if (x < z2)
            {
                z2 = x;
                z += dY;
            }
            else
            {
                double y1 = f(z - dY);
                double x1 = Math.Abs(desiredLength - y1) / iterationsLength;
                if (x1 < z2)
                {
                    z2 = x1;
                    z -= dY;
                }
                else
                {
                    dY /= 2d;
                }
            }

            maxLoop++;
            // After 501 iterations the last z is returned even if the tolerance was not met. The
            // result is never clamped to [0, 1].
            if (maxLoop > 500)
            {
                break;
            }
        }

        return z;
    }

    /// <summary>
    /// Quadratic bezier point calculation.
    /// </summary>
    /// <param name="x">Control points x[]</param>
    /// <param name="y">Control points y[]</param>
    /// <param name="t">Position factor.</param>
    /// <returns>Bezier curve point.</returns>
    private static PointF QuadraticPoint(float[] x, float[] y, double t)
    {
        double x3 = (Math.Pow(1 - t, 2) * x[0]) + (2 * (1 - t) * t * x[1]) + (t * t * x[2]);
        double y2 = (Math.Pow(1 - t, 2) * y[0]) + (2 * (1 - t) * t * y[1]) + (t * t * y[2]);

        return new PointF((float)x3, (float)y2);
    }

    /// <summary>
    /// Gets a tangent vector for a point on a cubic curve.
    /// </summary>
    /// <param name="pointsX">Control points x[]</param>
    /// <param name="pointsY">Control points y[]</param>
    /// <param name="z">Position factor.</param>
    /// <returns>Tangent vector.</returns>
    private static PointF CubicTangent(float[] pointsX, float[] pointsY, double z)
    {
        // The derivative of the cubic is a quadratic with points 3*(p[i+1]-p[i]). Evaluating it
        // gives an unnormalized tangent. Four control points are required.
        float[] cpx = new float[3];

        cpx[0] = 3 * (pointsX[1] - pointsX[0]);
        cpx[1] = 3 * (pointsX[2] - pointsX[1]);
        cpx[2] = 3 * (pointsX[3] - pointsX[2]);

        return QuadraticPoint(cpx, new float[] { 
                                                3 * (pointsY[1] - pointsY[0]), 
                                                3 * (pointsY[2] - pointsY[1]), 
                                                3 * (pointsY[3] - pointsY[2]) }, z);
    }

    /// <summary>
    /// Gets the normalized tangent to a cubic bezier curve at a given length.
    /// </summary>
    /// <param name="desiredLength">Bezier desired length.</param>
    /// <param name="pt0">Coordinate of the first point.</param>
    /// <param name="pt1">Coordinate of the second point.</param>
    /// <param name="pt2">Coordinate of the third point.</param>
    /// <param name="pt3">Coordinate of the fourth point.</param>
    /// <returns>Tangent.</returns>
    public static PointF TangentAtArcLength(double desiredLength, PointF pt0, PointF pt1, PointF pt2, PointF pt3)
    {
        TangentSolverState p = new TangentSolverState();
        p.XValues = new float[] { pt0.X, pt1.X, pt2.X, pt3.X };
        p.YValues = new float[] { pt0.Y, pt1.Y, pt2.Y, pt3.Y };

        // The total length is the integral over [0, 1]. The solver's delegate gives the length up
        // to z.
        double y = NewtonRaphson(desiredLength, CubicGaussLegendreLength(p.XValues, p.YValues, 1), p.ArcLengthAt);
        PointF pt = CubicTangent(p.XValues, p.YValues, y);
        double l = (double)Math.Sqrt(pt.X * pt.X + pt.Y * pt.Y);
        PointF result = PointF.Empty;

        // A zero derivative, such as from coincident control points, returns (0,0) instead of
        // dividing by zero.
        if (l > 0)
        {
            result = new PointF((float)(pt.X / l), (float)(pt.Y / l));
        }

        return result;
    }

    /// <summary>
    /// Gets the normalized direction of a linear line.
    /// </summary>
    /// <param name="lineBeginX">Starting point x.</param>
    /// <param name="lineBeginY">Starting point y.</param>
    /// <param name="lineEndX">Ending point x.</param>
    /// <param name="lineEndY">Ending point y.</param>
    /// <returns>Unit vector.</returns>
    public static PointF UnitVectorBetween(float lineBeginX, float lineBeginY, float lineEndX, float lineEndY)
    {
        // Example: (0,0) to (3,4) has magnitude 5 and gives (0.6, 0.8). Equal end points give a
        // magnitude of 0, and the components become NaN.
        double magnitude = (double)Math.Sqrt((lineEndX - lineBeginX) * (lineEndX - lineBeginX) + (lineEndY - lineBeginY) * (lineEndY - lineBeginY));
        return new PointF(
                                     (float)((lineEndX - lineBeginX) / magnitude),
                                     (float)((lineEndY - lineBeginY) / magnitude));
    }

    /// <summary>
    /// Cubic bezier point calculation.
    /// </summary>
    /// <param name="pointsX">Control points x[]</param>
    /// <param name="pointsY">Control points y[]</param>
    /// <param name="t">Position factor.</param>
    /// <returns>Bezier curve point.</returns>
    private static PointF CubicPoint(float[] pointsX, float[] pointsY, double t)
    {
        double x = (Math.Pow(1 - t, 3) * pointsX[0]) + (3 * Math.Pow(1 - t, 2) * t * pointsX[1]) + (3 * (1 - t) * Math.Pow(t, 2) * pointsX[2]) + (Math.Pow(t, 3) * pointsX[3]);
        double y = (Math.Pow(1 - t, 3) * pointsY[0]) + (3 * Math.Pow(1 - t, 2) * t * pointsY[1]) + (3 * (1 - t) * Math.Pow(t, 2) * pointsY[2]) + (Math.Pow(t, 3) * pointsY[3]);

        return new PointF((float)x, (float)y);
    }

    /// <summary>
    /// Gets the point of a cubic curve at a given length.
    /// Uses the Newton-Raphson method to inverse the bezier length.
    /// </summary>
    /// <param name="desiredLength">Point desired length into the curve.</param>
    /// <param name="pt0">Coordinate of the first point.</param>
    /// <param name="pt1">Coordinate of the second point.</param>
    /// <param name="pt2">Coordinate of the third point.</param>
    /// <param name="pt3">Coordinate of the fourth point.</param>
    /// <returns>Point of the curve.</returns>
    public static PointF CubicPointAtArcLength(double desiredLength, PointF pt0, PointF pt1, PointF pt2, PointF pt3)
    {
        PointSolverState p = new PointSolverState();
        p.XValues = new float[] { pt0.X, pt1.X, pt2.X, pt3.X };
        p.YValues = new float[] { pt0.Y, pt1.Y, pt2.Y, pt3.Y };

        // The total length is measured over [0, 1], and the solver then inverts length to a
        // parameter.
        double z = NewtonRaphson(desiredLength, CubicGaussLegendreLength(p.XValues, p.YValues, 1), p.ArcLengthAt);
        return CubicPoint(p.XValues, p.YValues, z);
    }

    /// <summary>
    /// Control points used while solving for a tangent.
    /// </summary>
    private sealed class TangentSolverState
    {
        /// <summary>
        /// X points.
        /// </summary>
        public float[] XValues;

        /// <summary>
        /// Y points.
        /// </summary>
        public float[] YValues;

        /// <summary>
        /// Gets the length of the curve up to a relative position.
        /// </summary>
        /// <param name="z">Relative position.</param>
        /// <returns>Length of the curve.</returns>
        internal double ArcLengthAt(double z)
        {
            // The control points are captured here so the solver's delegate needs only z.
            return BezierMath.CubicGaussLegendreLength(XValues, YValues, z);
        }
    }

    /// <summary>
    /// Control points used while solving for a point.
    /// </summary>
    private sealed class PointSolverState
    {
        /// <summary>
        /// Control X points.
        /// </summary>
        public float[] XValues;

        /// <summary>
        /// Control Y points.
        /// </summary>
        public float[] YValues;

        /// <summary>
        /// Gets the length of the curve up to a relative position.
        /// </summary>
        /// <param name="z">Relative position.</param>
        /// <returns>Length of the curve.</returns>
        internal double ArcLengthAt(double z)
        {
            return BezierMath.CubicGaussLegendreLength(XValues, YValues, z);
        }
    }
}
