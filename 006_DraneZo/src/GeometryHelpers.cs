using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Align and meet-or-slice codes compared against SvgAspectRatio values; code 2 has no constant, so
/// it takes the min-min path in both alignment switches, like any unlisted value.
/// </summary>
internal static class GeometryHelpers
{
    private const ushort AlignNone = 1;
    private const ushort AlignXMidYMin = 3;
    private const ushort AlignXMaxYMin = 4;
    private const ushort AlignXMinYMid = 5;
    private const ushort AlignXMidYMid = 6;
    private const ushort AlignXMaxYMid = 7;
    private const ushort AlignXMinYMax = 8;
    private const ushort AlignXMidYMax = 9;
    private const ushort AlignXMaxYMax = 10;

    private const ushort Meet = 1;
    private const ushort Slice = 2;

    /// <summary>
    /// Adds two rectangles.
    /// </summary>
    /// <param name="rect1">The first rectangle.</param>
    /// <param name="rect2">The second rectangle.</param>
    /// <returns>Result of adding.</returns>
    public static SvgRectangle UnionRect(SvgRectangle rect1, SvgRectangle rect2)
    {
        // A null side returns the other argument itself, so both null yields null.
        if (rect1 == null)
        {
            return rect2;
        }

        if (rect2 == null)
        {
            return rect1;
        }

        // rect1 is modified in place and returned; callers holding rect1 see the union. Example:
        // (0,0,10,10) and (5,5,10,10) give (0,0,15,15).
        float x = Math.Min(rect1.X, rect2.X);
        float y = Math.Min(rect1.Y, rect2.Y);

        // Width and height are computed from the old X and Y, so X and Y must only be overwritten
        // after these two lines.
        rect1.Width = Math.Max(rect1.X + rect1.Width, rect2.X + rect2.Width) - x;
        rect1.Height = Math.Max(rect1.Y + rect1.Height, rect2.Y + rect2.Height) - y;
        rect1.X = x;
        rect1.Y = y;

        return rect1;
    }

    /// <summary>
    /// Gets transformation to go from one rect to another taking into account aspect ratio.
    /// "meet" is scaling for smallest side
    /// "slice" is scaling for biggest side
    /// </summary>
    /// <param name="src">Source rect.</param>
    /// <param name="dest">Destination rect.</param>
    /// <param name="aspectRatio">Desired aspect ratio.</param>
    /// <returns>Transformation matrix.</returns>
    public static SvgMatrix ComputeViewBoxTransform(SvgRectangle src, SvgRectangle dest, SvgAspectRatio aspectRatio)
    {
        // A zero source width or height gives an infinite or NaN scale; nothing here guards
        // against it.
        float scaleX = dest.Width / src.Width;
        float scaleY = dest.Height / src.Height;

        // With AlignNone the axes scale independently and the view box is stretched; otherwise one
        // shared scale keeps the aspect ratio.
        if (aspectRatio.Align != AlignNone)
        {
            switch (aspectRatio.MeetOrSlice)
            {
                case Meet:
                    // Meet fits the whole source inside dest. Example: scales 2 and 3 give 2,
                    // leaving spare room on one axis for the alignment step.
                    scaleX = scaleY = Math.Min(scaleX, scaleY);
                    break;

                case Slice:
                    scaleX = scaleY = Math.Max(scaleX, scaleY);
                    break;
            }
        }

        // Maps the source origin onto the dest origin; the switches below then shift by all or
        // half of the spare room.
        float deltaX = dest.X - src.X * scaleX;
        float deltaY = dest.Y - src.Y * scaleY;

        switch (aspectRatio.Align)
        {
            case AlignXMidYMin:
            case AlignXMidYMid:
            case AlignXMidYMax:
                deltaX += (dest.Width - src.Width * scaleX) / 2;
                break;

            case AlignXMaxYMin:
            case AlignXMaxYMid:
            case AlignXMaxYMax:
                deltaX += dest.Width - src.Width * scaleX;
                break;
        }

        switch (aspectRatio.Align)
        {
            case AlignXMinYMid:
            case AlignXMidYMid:
            case AlignXMaxYMid:
                deltaY += (dest.Height - src.Height * scaleY) / 2;
                break;

            case AlignXMinYMax:
            case AlignXMidYMax:
            case AlignXMaxYMax:
                deltaY += dest.Height - src.Height * scaleY;
                break;
        }

        // Translation first, then scaling, so a source point p maps to p*scale + delta.
        var transform = new SvgMatrix(1f, 0f, 0f, 1f, deltaX, deltaY);
        return transform.ScaleNonUniform(scaleX, scaleY);
    }

    /// <summary>
    /// Calculates Bezier points to represent elliptical arc.
    /// </summary>
    /// <param name="curX">Current x coord.</param>
    /// <param name="curY">Current y coord.</param>
    /// <param name="radiusX">Ellipse semiaxe.</param>
    /// <param name="radiusY">Ellipse semiaxe.</param>
    /// <param name="rotateAngle">Ellipse rotation angle in degrees.</param>
    /// <param name="largeArc">Param used to select arc.</param>
    /// <param name="sweep">Param used to select arc.</param>
    /// <param name="xEnd">End x coord.</param>
    /// <param name="yEnd">End y coord.</param>
    /// <param name="bezierPointCount">Number of Bezier segments.</param>
    public static List<PointF> BuildArcCurves(float curX, float curY, float radiusX, float radiusY, float rotateAngle, bool largeArc, bool sweep, float xEnd, float yEnd, out int bezierPointCount)
    {
        bool makeStraightLine = false;

        // -1 marks a zero-length arc returned as null; 0 marks a degenerate radius, also returned
        // as null.
        bezierPointCount = -1;

        var deltaX = (xEnd - curX) / 2;
        var deltaY = (yEnd - curY) / 2;

        // distance squared
        var distSquare = deltaX * deltaX + deltaY * deltaY;

        // Start and end coincide, so no arc is drawn.
        if (distSquare < 1e-12f)
        {
            return null;
        }

        const float minRadiusFactor = 1e-12f;

        // Radii too small against the half chord are treated as degenerate. A negative radius that
        // passes is set to zero and then rejected by the next check.
        if (!IsSquareLarger(distSquare, minRadiusFactor, ref radiusX) ||
            !IsSquareLarger(distSquare, minRadiusFactor, ref radiusY))
        {
            bezierPointCount = 0;
            return null;
        }

        if (radiusX == 0 || radiusY == 0)
        {
            bezierPointCount = 0;
            return null;
        }

        // Degrees to radians, negated so the chord is rotated into the ellipse's own axes.
        rotateAngle = -rotateAngle * 0.017453292f;

        var cosAngle = (float)Math.Cos(rotateAngle);
        var sinAngle = (float)Math.Sin(rotateAngle);

        // Rotate the half chord by the negated ellipse angle
        var rotatedX = deltaX * cosAngle - deltaY * sinAngle;
        // rotatedX holds the new X so the old deltaX is still available for computing deltaY.
        deltaY = deltaX * sinAngle + deltaY * cosAngle;
        deltaX = rotatedX;

        // Make (cx', cy') by dividing the (x1', y1') / arcsRadius. Calculate the square of (cx', cy') and determine the sum to see if it is greater than 1
        deltaX /= radiusX;
        // After dividing by the radii the ellipse becomes a unit circle, so the half chord can be
        // tested against length 1.
        deltaY /= radiusY;

        var checkVal = deltaX * deltaX + deltaY * deltaY;
        float predefVx, predefVy;

        // Radii are too small to reach the end point
        if (checkVal > 1)
        {
            // Proportionate the radius with Sqrt of the sum from the step
            float sqrtRes = (float)Math.Sqrt(checkVal);
            radiusX *= sqrtRes;
            radiusY *= sqrtRes;

            predefVy = predefVx = 0;

            // normalize
            deltaX /= sqrtRes;
            deltaY /= sqrtRes;

            // We check makeStraightLine to ignore Vx, Vy calcs
            makeStraightLine = true;
        }
        else
        {
            // Distance from the chord midpoint to the centre on the unit circle. Example: checkVal
            // 0.5 gives res 1.
            var res = (float)Math.Sqrt((1 - checkVal) / checkVal);

            // Decide the addition result by sweep and largeArc combination
            if (largeArc != sweep)
            {
                predefVx = -res * deltaY;
                predefVy = res * deltaX;
            }
            else
            {
                predefVx = res * deltaY;
                predefVy = -res * deltaX;
            }
        }

        // Start and end points relative to the centre, in unit-circle coordinates.
        var trVector1 = new PointF(-deltaX - predefVx, -deltaY - predefVy);
        var trVector2 = new PointF(deltaX - predefVx, deltaY - predefVy);

        IPathBuilder4 matrix = DocumentSession2.GetCurrent().CreateMatrix(
            cosAngle * radiusX,
            -sinAngle * radiusX,
            sinAngle * radiusY,
            cosAngle * radiusY,
            (xEnd + curX) / 2,
            (yEnd + curY) / 2);

        if (!makeStraightLine)
        {
            // Moves the matrix origin from the chord midpoint to the ellipse centre, using the
            // unit-circle centre offset, which the prepended translation maps through the matrix.
            matrix.CurveTo(predefVx, predefVy,
                MatrixOrderKind.Prepend);
        }

        // Returns the per-segment rotation as cos and sin, plus the segment count.
        CalculateArcSign(trVector1, trVector2, largeArc, sweep, out var arcCos, out var arcSin, out bezierPointCount);

        // Control-arm length factor for one segment of the unit circle.
        var magic = GetMagicNumber(arcCos, 1);

        // Counterclockwise process
        if (!sweep)
        {
            magic = -magic;
        }

        float arcDiffY, arcDiffX;

        arcDiffX = -magic * trVector1.Y;
        arcDiffY = magic * trVector1.X;

        var lstPointF = new List<PointF>();

        // Each pass rotates the current point one segment and emits two control points and an end
        // point; the last segment is added after the loop.
        for (var i = 1; i < bezierPointCount; i++)
        {
            var sourcePointf = new PointF(
                trVector1.X * arcCos - trVector1.Y * arcSin,
                trVector1.X * arcSin + trVector1.Y * arcCos);

            var diffX = -magic * sourcePointf.Y;
            var diffY = magic * sourcePointf.X;

            lstPointF.Add(matrix.TransformPoint(new PointF(trVector1.X + arcDiffX, trVector1.Y + arcDiffY)));
            lstPointF.Add(matrix.TransformPoint(new PointF(sourcePointf.X - diffX, sourcePointf.Y - diffY)));
            lstPointF.Add(matrix.TransformPoint(sourcePointf));

            trVector1 = sourcePointf;

            arcDiffX = diffX;
            arcDiffY = diffY;
        }

        var diffYLast = -magic * trVector2.Y;
        var diffXLast = magic * trVector2.X;

        lstPointF.Add(matrix.TransformPoint(new PointF(trVector1.X + arcDiffX, trVector1.Y + arcDiffY)));
        lstPointF.Add(matrix.TransformPoint(new PointF(trVector2.X - diffYLast, trVector2.Y - diffXLast)));

        // Exact x, y final position
        lstPointF.Add(new PointF(xEnd, yEnd));

        return lstPointF;
    }

    /// <summary>
    /// Determines whether the square of c is larger than a multiplied by b.
    /// A negative c is then set to zero.
    /// </summary>
    /// <param name="a">Value of a.</param>
    /// <param name="b">Value of b.</param>
    /// <param name="c">Value of c.</param>
    /// <returns><c>True</c> if the square of c is larger, <c>False</c> otherwise.</returns>
    private static bool IsSquareLarger(float a, float b, ref float c)
    {
        // For c ≥ 0 this is c > sqrt(a*b). The parameter is clamped only when the test passes.
        var isLarger = c * c > a * b;

        if (isLarger && c < 0)
        {
            c = 0;
        }

        return isLarger;
    }

    private static float GetMagicNumber(float f1, float f2)
    {
        // With f1 = cos θ and f2 = 1 this gives 4/3·tan(θ/4), the usual cubic arm length for a
        // circular arc of angle θ; tiny angles give 0.
        var v1 = f2 * f2;
        float v2, v3 = 0;
        v2 = (v1 + f1) / 2;

        if (v2 >= 0)
        {
            v1 -= v2;
            if (v1 > 0)
            {
                v1 = (float)Math.Sqrt(v1);
                v2 = (float)Math.Sqrt(v2);
                v3 = 4 * (f2 - v2) / 3;

                if (v3 > v1 * 0.000001f)
                {
                    v3 = 4 * (f2 - v2) / v1 / 3;
                }
                else
                {
                    v3 = 0;
                }
            }
            else
            {
                v3 = 0;
            }
        }

        return v3;
    }

    private static void CalculateArcSign(PointF v1, PointF v2, bool largeArc, bool sweep, out float arcCos, out float arcSin, out int arcPointsCount)
    {
        arcCos = v1.X * v2.X + v1.Y * v2.Y;
        arcSin = v1.X * v2.Y - v1.Y * v2.X;

        var numSegments = 1;

        // Determine the angle betwen half a source (v1) and half a target ellipse (v2)
        if (arcCos >= 0)
        {
            if (largeArc)
            {
                numSegments = 4;
            }
            else
            {
                // For one segment arcCos and arcSin are still the raw dot and cross products of
                // the unit vectors.
                arcPointsCount = numSegments;
                return;
            }
        }
        else if (largeArc)
        {
            numSegments = 3;
        }
        else
        {
            numSegments = 2;
        }

        var arcAngle = (float)Math.Atan2(arcSin, arcCos);

        // Sweep forces a positive angle and no sweep a negative one, so the rotation runs the
        // chosen way round.
        if (sweep)
        {
            if (arcAngle < 0.0f)
            {
                arcAngle += (float)(2 * Math.PI);
            }
        }
        else
        {
            if (arcAngle > 0.0f)
            {
                arcAngle -= (float)(2 * Math.PI);
            }
        }

        arcAngle /= numSegments;

        arcCos = (float)Math.Cos(arcAngle);
        arcSin = (float)Math.Sin(arcAngle);
        arcPointsCount = numSegments;
    }

    /// <summary>
    /// Checks whether two points coincide within a small tolerance.
    /// </summary>
    /// <param name="oldCoords">Previous coordinates.</param>
    /// <param name="newCoords">New coordinates.</param>
    /// <returns>Result boolean.</returns>
    public static bool PointsNearlyEqual(PointF oldCoords, PointF newCoords)
    {
        // Per-axis tolerance of 0.001, not Euclidean distance.
        return (Math.Abs(oldCoords.X - newCoords.X) <= 0.001f) && (Math.Abs(oldCoords.Y - newCoords.Y) <= 0.001f);
    }

    public static PointF ReflectPoint(PointF start, PointF end)
    {
        // Mirrors start through end, as for the implied control point of smooth curve commands.
        var normalX = end.X + (end.X - start.X);
        var normalY = end.Y + (end.Y - start.Y);

        return new PointF(normalX, normalY);
    }

    public static double Distance(double xP, double yP, double xQ, double yQ)
    {
        var deltaX = xP - xQ;
        var deltaY = yP - yQ;

        return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
    }

    public static double Distance(PointF P, PointF Q)
    {
        return Distance(P.X, P.Y, Q.X, Q.Y);
    }

    public static double CubicBezierCoordinate(double P0, double P1, double P2, double P3, double t)
    {
        // Expanded power form of the cubic Bézier for one coordinate.
        return (P3 - 3 * P2 + 3 * P1 - P0) * Math.Pow(t, 3) + (3 * P2 - 6 * P1 + 3 * P0) * Math.Pow(t, 2) + (3 * P1 - 3 * P0) * t + P0;
    }

    public static double ApproximateCurveLength(PointF p0, PointF p1, PointF p2, PointF p3)
    {
        // Steps are about 0.05 units along the chord. Coincident end points make the step
        // infinite, so the loop does not run and the length is 0.
        var stepDelta = 0.05 / Distance(p0, p3);
        var len = 0.0;

        // calculate length parametrically
        for (var t = stepDelta; t < 1; t += stepDelta)
        {
            var valX = CubicBezierCoordinate(p0.X, p1.X, p2.X, p3.X, t);
            var valY = CubicBezierCoordinate(p0.Y, p1.Y, p2.Y, p3.Y, t);

            var valXPrv = CubicBezierCoordinate(p0.X, p1.X, p2.X, p3.X, t - stepDelta);
            var valYPrv = CubicBezierCoordinate(p0.Y, p1.Y, p2.Y, p3.Y, t - stepDelta);

            len += Distance(valX, valY, valXPrv, valYPrv);
        }

        return len;
    }

    public static double UnwrapAngle(double angleP1, double angleP2)
    {
        // Mean of two angles in degrees; when they are more than 180 apart the mean is moved to
        // the other side of the circle.
        if (Math.Abs(angleP2 - angleP1) <= 180)
        {
            return (angleP1 + angleP2) / 2;
        }

        return 180 + (angleP1 + angleP2) / 2;
    }
}
