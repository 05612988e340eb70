/// <summary>
/// Converts an elliptical arc given by its endpoints, radii, rotation and the largeArc and sweep
/// flags into cubic Bézier curves added to a ClosedPath, and also fills a 13-point ellipse outline
/// and rescales rectangles from 96 dpi. AppendArc calls ComputeCurvePoints, which maps the arc onto
/// a unit circle and picks its center from the two flags. GetSegmentStep splits the arc into one to
/// four equal steps, and GetControlDistance gives the handle length. The points come back in
/// triples that AppendArc chains into curves, and no state is kept between calls.
/// </summary>
internal sealed class ArcConverter
{
    /// <summary>
    /// Start and end are unit-circle points relative to the center, so their dot and cross products
    /// are the cosine and sine of the angle between them. A non-large arc of at most a quarter turn
    /// stays one segment and keeps that raw cosine and sine. Example: dot 0.5 with largeArc gives
    /// four segments; Atan2 returns -60 degrees, sweep adds a full turn to reach 300, and each step
    /// is 75 degrees.
    /// </summary>
    private static void GetSegmentStep(System.Drawing.PointF start, System.Drawing.PointF end, bool largeArc, bool sweep, out float cos, out float sin, out int segmentCount)
    {
        cos = start.X * end.X + start.Y * end.Y;
        sin = start.X * end.Y - start.Y * end.X;
        if (cos >= 0)
        {
            if (largeArc)
                segmentCount = 4;
            else
            {
                segmentCount = 1;
                return;
            }
        }
        else
        {
            segmentCount = largeArc ? 3 : 2;
        }
        float angle = (float)System.Math.Atan2(sin, cos);
        // Adding or removing a full turn makes the angle positive when sweeping and negative
        // otherwise, so each step rotates in the requested direction.
        if (sweep)
        {
            if (angle < 0)
                angle += 6.2831855f;
        }
        else if (angle > 0)
            angle -= 6.2831855f;
        angle /= segmentCount;
        cos = (float)System.Math.Cos(angle);
        sin = (float)System.Math.Sin(angle);
    }
    /// <summary>
    /// For a unit radius, half becomes cos² and rest becomes sin² of half the step angle, so the
    /// result is 4(1 - cos(a/2)) / (3 sin(a/2)). Example: a 90-degree step (cosine 0) gives half =
    /// rest = 0.5 and about 0.5523. A negative half, a non-positive rest, or a tiny numerator
    /// returns 0, which gives flat handles on near-zero steps.
    /// </summary>
    private static float GetControlDistance(float cosAngle, float radius)
    {
        float radiusSquared = radius * radius;
        float distance = 0;
        float half = (radiusSquared + cosAngle) / 2;
        if (half < 0)
            return distance;
        float rest = radiusSquared - half;
        if (rest <= 0)
            return distance;
        rest = (float)System.Math.Sqrt(rest);
        half = (float)System.Math.Sqrt(half);
        distance = 4 * (radius - half) / 3;
        if (distance <= rest * 1.0E-06f)
            distance = 0;
        else
            distance = 4 * (radius - half) / rest / 3;
        return distance;
    }
    /// <summary>
    /// A count of -1 means the endpoints coincide, so only a point segment is added. A count of 0
    /// means a radius is zero or negligible, so a straight segment is added. Otherwise each triple
    /// holds two controls and an endpoint, and each curve starts where the previous one ended; the
    /// first starts at start.
    /// </summary>
    internal static void AppendArc(System.Drawing.PointF start, System.Drawing.PointF end, System.Drawing.SizeF radius, float rotation, bool largeArc, bool sweep, ClosedPath path)
    {
        int segmentCount;
        System.Collections.Generic.List<System.Drawing.PointF> points = ComputeCurvePoints(start.X, start.Y, radius.Width, radius.Height, rotation, largeArc, sweep, end.X, end.Y, out segmentCount);
        if (segmentCount == -1)
        {
            path.AddChild(new PointPath(start, start));
            return;
        }
        if (segmentCount == 0)
        {
            path.AddChild(new PointPath(start, end));
            return;
        }
        for (int index = 0; index < points.Count; index += 3)
        {
            PathShape3 curve = new PathShape3(index == 0 ? start : points[index - 1], points[index], points[index + 1], points[index + 2]);
            path.AddChild(curve);
        }
    }
    /// <summary>
    /// A negative radius that passes the size test is clamped to 0, which ComputeCurvePoints then
    /// turns into a straight line.
    /// </summary>
    private static bool IsRadiusValid(float lengthSquared, float epsilon, ref float radius)
    {
        if (radius * radius > lengthSquared * epsilon)
        {
            if (radius < 0)
                radius = 0;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns null with count -1 for coincident endpoints and null with count 0 for unusable
    /// radii; otherwise it returns 3 × segmentCount points.
    /// </summary>
    private static System.Collections.Generic.List<System.Drawing.PointF> ComputeCurvePoints(float startX, float startY, float radiusX, float radiusY, float rotation, bool largeArc, bool sweep, float endX, float endY, out int segmentCount)
    {
        bool scaled = false;
        segmentCount = -1;
        // Half the chord, so the chord midpoint becomes the origin of the local frame.
        float dx = (endX - startX) / 2;
        float dy = (endY - startY) / 2;
        float lengthSquared = dx * dx + dy * dy;
        if (lengthSquared < 1E-12f)
            return null;
        if (!IsRadiusValid(lengthSquared, 1E-12f, ref radiusX) || !IsRadiusValid(lengthSquared, 1E-12f, ref radiusY))
        {
            segmentCount = 0;
            return null;
        }
        if (radiusX == 0 || radiusY == 0)
        {
            segmentCount = 0;
            return null;
        }
        // Degrees to negated radians: rotating by minus the ellipse angle aligns its axes, and
        // dividing by the radii then turns the ellipse into a unit circle.
        rotation = -rotation * 0.017453292f;
        float cosRotation = (float)System.Math.Cos(rotation);
        float sinRotation = (float)System.Math.Sin(rotation);
        float factor = dx * cosRotation - dy * sinRotation;
        dy = dx * sinRotation + dy * cosRotation;
        dx = factor;
        dx /= radiusX;
        dy /= radiusY;
        lengthSquared = dx * dx + dy * dy;
        float offsetY, offsetX;
        // A unit-space half chord longer than 1 means the radii cannot reach both endpoints. Both
        // radii are scaled by that length, so the endpoints sit opposite each other on a circle
        // centered at the midpoint. Example: length 2 doubles both radii.
        if (lengthSquared > 1)
        {
            factor = (float)System.Math.Sqrt(lengthSquared);
            radiusX *= factor;
            radiusY *= factor;
            offsetY = offsetX = 0;
            scaled = true;
            dx /= factor;
            dy /= factor;
        }
        else
        {
            // In unit space the center lies sqrt(1 - L) from the midpoint, perpendicular to the
            // chord, and multiplying the half chord by sqrt((1 - L) / L) gives that distance.
            // Comparing largeArc with sweep picks which of the two possible centers is used.
            factor = (float)System.Math.Sqrt((1 - lengthSquared) / lengthSquared);
            if (largeArc != sweep)
            {
                offsetX = -factor * dy;
                offsetY = factor * dx;
            }
            else
            {
                offsetX = factor * dy;
                offsetY = -factor * dx;
            }
        }
        System.Drawing.PointF current = new System.Drawing.PointF(-dx - offsetX, -dy - offsetY);
        System.Drawing.PointF last = new System.Drawing.PointF(dx - offsetX, dy - offsetY);
        float stepCos, stepSin;
        // Maps unit-circle points back by scaling with each radius, undoing the rotation and
        // translating to the chord midpoint.
        TransformMatrix4 matrix = new TransformMatrix4(cosRotation * radiusX, -sinRotation * radiusX, sinRotation * radiusY, cosRotation * radiusY, (endX + startX) / 2, (endY + startY) / 2);
        if (!scaled)
        {
            // Moves the origin from the midpoint to the center by sending the offset through the
            // linear part; this is skipped when the radii were scaled, because the center is then
            // the midpoint.
            matrix.Translate(matrix.GetM11() * offsetX + matrix.GetM21() * offsetY, matrix.GetM12() * offsetX + matrix.GetM22() * offsetY, System.Drawing.Drawing2D.MatrixOrder.Append);
        }
        GetSegmentStep(current, last, largeArc, sweep, out stepCos, out stepSin, out segmentCount);
        factor = GetControlDistance(stepCos, 1);
        // The perpendicular (-y, x) points counterclockwise, so the handle is negated for arcs
        // running the other way.
        if (!sweep)
            factor = -factor;
        float controlX = -factor * current.Y;
        float controlY = factor * current.X;
        System.Collections.Generic.List<System.Drawing.PointF> points = new System.Collections.Generic.List<System.Drawing.PointF>();
        // Builds all but the final segment by rotating current by the step; the final segment is
        // added after the loop so it ends at last.
        for (int index = 1, count = segmentCount; index < count; index++)
        {
            System.Drawing.PointF next = new System.Drawing.PointF(current.X * stepCos - current.Y * stepSin, current.X * stepSin + current.Y * stepCos);
            float nextControlX = -factor * next.Y;
            float nextControlY = factor * next.X;
            points.Add(matrix.TransformPoint(new System.Drawing.PointF(current.X + controlX, current.Y + controlY)));
            points.Add(matrix.TransformPoint(new System.Drawing.PointF(next.X - nextControlX, next.Y - nextControlY)));
            points.Add(matrix.TransformPoint(next));
            current = next;
            controlX = nextControlX;
            controlY = nextControlY;
        }
        float lastControlX = -factor * last.Y;
        float lastControlY = factor * last.X;
        points.Add(matrix.TransformPoint(new System.Drawing.PointF(current.X + controlX, current.Y + controlY)));
        points.Add(matrix.TransformPoint(new System.Drawing.PointF(last.X - lastControlX, last.Y - lastControlY)));
        // The endpoint is added untransformed, so rounding cannot shift the end of the path.
        points.Add(new System.Drawing.PointF(endX, endY));
        return points;
    }
    /// <summary>
    /// Writes 13 points into a caller-supplied array of at least 13 slots. They form four cubic
    /// curves that start and end at the left-edge middle and pass through the top, right and bottom
    /// middles. Handles sit 0.2761424 of the full width or height from each middle, half the usual
    /// 0.5523 radius factor.
    /// </summary>
    internal static void FillEllipsePoints(System.Drawing.RectangleF bounds, System.Drawing.PointF[] points)
    {
        System.Drawing.SizeF offset = new System.Drawing.SizeF(bounds.Width * 0.2761424f, bounds.Height * 0.2761424f);
        System.Drawing.PointF center = new System.Drawing.PointF((bounds.Left + bounds.Right) / 2, (bounds.Top + bounds.Bottom) / 2);
        points[0].X = bounds.Left;
        points[1].X = bounds.Left;
        points[11].X = bounds.Left;
        points[12].X = bounds.Left;
        points[5].X = bounds.Right;
        points[6].X = bounds.Right;
        points[7].X = bounds.Right;
        points[2].X = center.X - offset.Width;
        points[10].X = center.X - offset.Width;
        points[4].X = center.X + offset.Width;
        points[8].X = center.X + offset.Width;
        points[3].X = center.X;
        points[9].X = center.X;
        points[2].Y = bounds.Top;
        points[3].Y = bounds.Top;
        points[4].Y = bounds.Top;
        points[8].Y = bounds.Bottom;
        points[9].Y = bounds.Bottom;
        points[10].Y = bounds.Bottom;
        points[7].Y = center.Y + offset.Height;
        points[11].Y = center.Y + offset.Height;
        points[1].Y = center.Y - offset.Height;
        points[5].Y = center.Y - offset.Height;
        points[0].Y = center.Y;
        points[12].Y = center.Y;
        points[6].Y = center.Y;
    }
    /// <summary>
    /// Rescales from 96 units per inch to each axis's dpi; for example, dpiX 192 doubles left and
    /// width.
    /// </summary>
    internal static System.Drawing.RectangleF ConvertRectangleUnits(float dpiX, float dpiY, System.Drawing.RectangleF rectangle)
    {
        return new System.Drawing.RectangleF(dpiX * rectangle.Left / 96f, dpiY * rectangle.Top / 96f, dpiX * rectangle.Width / 96f, dpiY * rectangle.Height / 96f);
    }
}
