/*
 * Float arithmetic for Bézier work: root solvers for linear, quadratic and cubic polynomials, and
 * builders that return curves as eight-float arrays of four control points in x, y order.
 * SolveCubicInRange solves the derivative with SolveQuadratic, which cuts [0, 1] into monotonic
 * pieces, and then searches each piece for a sign change. Circle arcs start as quadratics and go
 * through ElevateQuadraticToCubic. SplitCubicAt and PointOnCubicBezier both work by repeated
 * linear interpolation, and EllipseToCubics builds four quarter arcs directly.
 */
using System;

internal abstract class CurveMath : GeometryBase
{
    /// <summary>
    /// Writes roots into the caller's array, which needs room for two, and returns their count; the
    /// two roots are not sorted. A discriminant within a tiny multiple of b² counts as zero and
    /// gives one double root.
    /// </summary>
    public static int SolveQuadratic(float a, float b, float c, float[] roots)
    {
        if (a == 0f)
        {
            return SolveLinear(b, c, roots);
        }
        float discriminant = b * b - 4f * a * c;
        if (Math.Abs(discriminant) <= 1.4210855E-14f * b * b)
        {
            roots[0] = (0f - b) / (2f * a);
            return 1;
        }
        if (discriminant < 0f)
        {
            return 0;
        }
        discriminant = (float)Math.Sqrt(discriminant);
        // Combining b with the square root under b's sign avoids subtracting two nearly equal
        // numbers; the roots then come from 2c / q and q / 2a. For a = 1, b = -3, c = 2: the
        // discriminant is 1 and q = -(-3 - 1) = 4, giving roots 2·2/4 = 1 and 4/2 = 2.
        float q = -(b + CopySign(discriminant, discriminant == 0f ? b : b));
        roots[0] = 2f * c / q;
        roots[1] = q / (2f * a);
        return 2;
    }

    /// <summary>
    /// Returns magnitude with the sign of sign, where a sign of zero counts as positive.
    /// </summary>
    public static float CopySign(float magnitude, float sign)
    {
        float signValue = sign;
        if (signValue < 0f)
        {
            if (magnitude < 0f)
            {
                return magnitude;
            }
            return -magnitude;
        }
        if (magnitude > 0f)
        {
            return magnitude;
        }
        return -magnitude;
    }

    /// <summary>
    /// Finds roots of a t³ + b t² + c t + d with t in [0, 1]. The values at 0, at each extremum
    /// strictly inside, and at 1 (a + b + c + d) bound pieces on which the cubic is monotonic, so
    /// each piece holds at most one root. Roots are written in piece order, and the caller's array
    /// must have room for all of them.
    /// </summary>
    public static int SolveCubicInRange(float a, float b, float c, float d, float[] roots)
    {
        float[] extrema = new float[2];
        int extremaCount = SolveQuadratic(3f * a, 2f * b, c, extrema);
        float[] values = new float[4];
        float[] positions = new float[4];
        int count = 0;
        values[count] = d;
        positions[count++] = 0f;
        switch (extremaCount)
        {
            case 1:
            {
                float t = extrema[0];
                if (t > 0f && t < 1f)
                {
                    values[count] = ((a * t + b) * t + c) * t + d;
                    positions[count++] = t;
                }
                break;
            }
            case 2:
            {
                // Sorting the extrema keeps the sample positions rising from 0 to 1.
                if (extrema[0] > extrema[1])
                {
                    float swap = extrema[0];
                    extrema[0] = extrema[1];
                    extrema[1] = swap;
                }
                float t = extrema[0];
                if (t > 0f && t < 1f)
                {
                    values[count] = ((a * t + b) * t + c) * t + d;
                    positions[count++] = t;
                }
                t = extrema[1];
                if (t > 0f && t < 1f)
                {
                    values[count] = ((a * t + b) * t + c) * t + d;
                    positions[count++] = t;
                }
                break;
            }
        }
        values[count] = a + b + c + d;
        positions[count++] = 1f;
        int rootCount = 0;
        for (int i = 0; i < count - 1; i++)
        {
            float low = values[i];
            float lowT = positions[i];
            float high = values[i + 1];
            float highT = positions[i + 1];
            if ((low < 0f && high < 0f) || (low > 0f && high > 0f))
            {
                continue;
            }
            // After the swap low ≤ 0 ≤ high, and lowT and highT follow their values, so lowT may
            // be the larger position.
            if (low > high)
            {
                float swapValue = low;
                low = high;
                high = swapValue;
                float swapT = lowT;
                lowT = highT;
                highT = swapT;
            }
            // An end value that is tiny next to the other end's size is taken as the root.
            if (0f - low < 1.4210855E-14f * high)
            {
                roots[rootCount++] = lowT;
                continue;
            }
            // When the root sits at the right end of this piece, which is also the left end of the
            // next piece, skipping that piece stops the same root being reported twice.
            if (high < -1.4210855E-14f * low)
            {
                roots[rootCount++] = highT;
                if (highT == positions[i + 1])
                {
                    i++;
                }
                continue;
            }
            // Each step picks a point between the ends in proportion to how far zero lies from
            // low. That point is held between 0.5% and 99.5% of the span so it never lands on an
            // end, and it then replaces the end whose value has the same sign. A value under
            // tolerance within 20 steps is the root; otherwise the bracket's midpoint is used.
            float tolerance = 1.4210855E-14f * (high - low);
            int iteration;
            for (iteration = 0; iteration < 20; iteration++)
            {
                float span = highT - lowT;
                float range = high - low;
                float t = lowT + (float)(Math.Abs(low / range) * 99f + 0.5) * span / 100f;
                float value = ((a * t + b) * t + c) * t + d;
                if (Math.Abs(value) < tolerance)
                {
                    roots[rootCount++] = t;
                    break;
                }
                if (value < 0f)
                {
                    lowT = t;
                    low = value;
                }
                else
                {
                    highT = t;
                    high = value;
                }
            }
            if (iteration == 20)
            {
                roots[rootCount++] = (lowT + highT) / 2f;
            }
        }
        return rootCount;
    }

    public virtual ElementGroups BuildSegmentBoundaries(float parameter)
    {
        float[] candidates = new float[3];
        int candidateCount = 0;
        Array.Sort(candidates, 0, candidateCount);
        float[] boundaries = new float[candidateCount + 2];
        int boundaryCount = 0;
        boundaries[boundaryCount++] = 0f;
        for (int i = 0; i < candidateCount; i++)
        {
            float candidate = candidates[i];
            if (candidate > 0.0)
            {
                if (candidate >= 1.0)
                {
                    break;
                }
                if (boundaries[boundaryCount - 1] != candidate)
                {
                    boundaries[boundaryCount++] = candidate;
                }
            }
        }
        boundaries[boundaryCount++] = 1f;
        return null;
    }

    /// <summary>
    /// With a = 0 and b = 0, every t solves the equation and 0 is reported as the single root; with
    /// only a = 0 there is none. For 2t + 4 the root is -2.
    /// </summary>
    public static int SolveLinear(float a, float b, float[] roots)
    {
        if (a == 0f)
        {
            if (b == 0f)
            {
                roots[0] = 0f;
                return 1;
            }
            return 0;
        }
        roots[0] = (0f - b) / a;
        return 1;
    }

    /// <summary>
    /// Raises a quadratic (three points, six floats) to the cubic that traces the same curve,
    /// keeping both ends. The first inner point lies two thirds of the way from the start to the
    /// quadratic's control point, and the second lies one third of the way from that control point
    /// to the end. Any other input length yields an empty array.
    /// </summary>
    public static float[] ElevateQuadraticToCubic(float[] quadratic)
    {
        if (quadratic.Length != 6)
        {
            return new float[0];
        }
        return new float[8]
        {
            quadratic[0],
            quadratic[1],
            0.33333334f * quadratic[0] + 0.6666667f * quadratic[2],
            0.33333334f * quadratic[1] + 0.6666667f * quadratic[3],
            0.6666667f * quadratic[2] + 0.33333334f * quadratic[4],
            0.6666667f * quadratic[3] + 0.33333334f * quadratic[5],
            quadratic[4],
            quadratic[5]
        };
    }

    /// <summary>
    /// Not clamped: a t outside [0, 1] extrapolates along the line.
    /// </summary>
    internal static System.Drawing.PointF LerpPoint(System.Drawing.PointF from, System.Drawing.PointF to, float t)
    {
        return new System.Drawing.PointF
        {
            X = from.X + (to.X - from.X) * t,
            Y = from.Y + (to.Y - from.Y) * t
        };
    }

    /// <summary>
    /// Three rounds of interpolation between the four points (de Casteljau) give the point at t; t
    /// = 0 returns p0 and t = 1 returns p3.
    /// </summary>
    public static System.Drawing.PointF PointOnCubicBezier(System.Drawing.PointF p0, System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3, float t)
    {
        System.Drawing.PointF p01 = LerpPoint(p0, p1, t);
        System.Drawing.PointF p12 = LerpPoint(p1, p2, t);
        System.Drawing.PointF p23 = LerpPoint(p2, p3, t);
        System.Drawing.PointF p012 = LerpPoint(p01, p12, t);
        System.Drawing.PointF p123 = LerpPoint(p12, p23, t);
        return LerpPoint(p012, p123, t);
    }

    /// <summary>
    /// Splits the circle into eight 45° arcs, starting at (centerX + radius, centerY) and moving
    /// toward smaller y first, with each arc ending where the next begins. Each quadratic's control
    /// point sits where the tangents at its ends meet, radius · tan 22.5° (0.41421357) along the
    /// tangent. The value 0.70710677, which is cos 45°, places the arc ends.
    /// </summary>
    public static System.Collections.Generic.List<float[]> BuildCircleArcs(float radius, float centerX, float centerY)
    {
        System.Collections.Generic.List<float[]> list = new System.Collections.Generic.List<float[]>();
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            centerX + radius,
            centerY,
            radius + centerX,
            -0.41421357f * radius + centerY,
            0.70710677f * radius + centerX,
            -0.70710677f * radius + centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            0.70710677f * radius + centerX,
            -0.70710677f * radius + centerY,
            0.41421357f * radius + centerX,
            -radius + centerY,
            centerX,
            -radius + centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            centerX,
            -radius + centerY,
            -0.41421357f * radius + centerX,
            -radius + centerY,
            -0.70710677f * radius + centerX,
            -0.70710677f * radius + centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            -0.70710677f * radius + centerX,
            -0.70710677f * radius + centerY,
            -radius + centerX,
            -0.41421357f * radius + centerY,
            -radius + centerX,
            centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            -radius + centerX,
            centerY,
            -radius + centerX,
            0.41421357f * radius + centerY,
            -0.70710677f * radius + centerX,
            0.70710677f * radius + centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            -0.70710677f * radius + centerX,
            0.70710677f * radius + centerY,
            -0.41421357f * radius + centerX,
            radius + centerY,
            centerX,
            radius + centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            centerX,
            radius + centerY,
            0.41421357f * radius + centerX,
            radius + centerY,
            0.70710677f * radius + centerX,
            0.70710677f * radius + centerY
        }));
        list.Add(ElevateQuadraticToCubic(new float[6]
        {
            0.70710677f * radius + centerX,
            0.70710677f * radius + centerY,
            radius + centerX,
            0.41421357f * radius + centerY,
            radius + centerX,
            centerY
        }));
        return list;
    }

    /// <summary>
    /// Both branches give the same straight-line value, from + (to - from)·t; for from = 10, to = 2
    /// and t = 0.25, either gives 8. A t outside [0, 1] gives 0 rather than an extrapolated value.
    /// </summary>
    internal static float LerpMirrored(float from, float to, float t)
    {
        if (t < 0f || t > 1f)
        {
            return 0f;
        }
        if (from > to)
        {
            return to + (from - to) * (1f - t);
        }
        return from + (to - from) * t;
    }

    /// <summary>
    /// Splits the cubic at t by de Casteljau and returns the part before t or the part after it;
    /// both share the point at t. A wrong length or a t outside [0, 1] gives eight zeros. The y
    /// coordinates pass the points reversed with 1 - t, which yields the same values as the x form.
    /// </summary>
    public static float[] SplitCubicAt(float[] curve, float t, bool firstHalf)
    {
        if (curve.Length != 8 || t < 0f || t > 1f)
        {
            return new float[8];
        }
        float x0 = curve[0];
        float y0 = curve[1];
        float x1 = curve[2];
        float y1 = curve[3];
        float x2 = curve[4];
        float y2 = curve[5];
        float x3 = curve[6];
        float y3 = curve[7];
        float x01 = LerpMirrored(x0, x1, t);
        float y01 = LerpMirrored(y1, y0, 1f - t);
        float x12 = LerpMirrored(x1, x2, t);
        float y12 = LerpMirrored(y2, y1, 1f - t);
        float x012 = LerpMirrored(x01, x12, t);
        float y012 = LerpMirrored(y12, y01, 1f - t);
        float x23 = LerpMirrored(x2, x3, t);
        float y23 = LerpMirrored(y3, y2, 1f - t);
        float x123 = LerpMirrored(x12, x23, t);
        float y123 = LerpMirrored(y23, y12, 1f - t);
        float x0123 = LerpMirrored(x012, x123, t);
        float y0123 = LerpMirrored(y123, y012, 1f - t);
        if (firstHalf)
        {
            return new float[8]
            {
                x0,
                y0,
                x01,
                y01,
                x012,
                y012,
                x0123,
                y0123
            };
        }
        return new float[8]
        {
            x0123,
            y0123,
            x123,
            y123,
            x23,
            y23,
            x3,
            y3
        };
    }

    /// <summary>
    /// Builds four quarter arcs around the box's centre. They run from the left end of the
    /// horizontal axis to (centerX, centerY - radiusY), then to the right end, then to (centerX,
    /// centerY + radiusY), and back to the start. Control points sit kappa · radius along each
    /// tangent, and 0.5522848 is the usual factor for approximating a quarter circle with one
    /// cubic.
    /// </summary>
    public static System.Collections.Generic.List<float[]> EllipseToCubics(float x, float y, float width, float height)
    {
        float centerX = x + width / 2f;
        float centerY = y + height / 2f;
        float radiusX = width / 2f;
        float radiusY = height / 2f;
        float kappa = 0.5522848f;
        float offsetX = radiusX * kappa;
        float offsetY = radiusY * kappa;
        float right = centerX + radiusX;
        float bottom = centerY + radiusY;
        System.Collections.Generic.List<float[]> list = new System.Collections.Generic.List<float[]>();
        list.Add(new float[8]
        {
            centerX - radiusX,
            centerY,
            centerX - radiusX,
            centerY - offsetY,
            centerX - offsetX,
            centerY - radiusY,
            centerX,
            centerY - radiusY
        });
        list.Add(new float[8]
        {
            centerX,
            centerY - radiusY,
            centerX + offsetX,
            centerY - radiusY,
            right,
            centerY - offsetY,
            right,
            centerY
        });
        list.Add(new float[8]
        {
            right,
            centerY,
            right,
            centerY + offsetY,
            centerX + offsetX,
            bottom,
            centerX,
            bottom
        });
        list.Add(new float[8]
        {
            centerX,
            bottom,
            centerX - offsetX,
            bottom,
            centerX - radiusX,
            centerY + offsetY,
            centerX - radiusX,
            centerY
        });
        return list;
    }

    internal static System.Drawing.PointF RotatePoint(System.Drawing.PointF point, System.Drawing.PointF origin, float angle)
    {
        double dx = Math.Abs(point.X - origin.X);
        double currentAngle = Math.Atan(Math.Abs(point.Y - origin.Y) / dx) * 180.0 / Math.PI;
        double distance = Math.Sqrt(Math.Pow(Convert.ToDouble(point.X - origin.X), 2.0) + Math.Pow(Convert.ToDouble(point.Y - origin.Y), 2.0));
        double rotatedX = distance * Math.Cos((currentAngle + (double)angle) * Math.PI / 180.0);
        double rotatedY = distance * Math.Sin((currentAngle + (double)angle) * Math.PI / 180.0);
        return new System.Drawing.PointF((float)rotatedX, (float)rotatedY);
    }
}
