/// <summary>
/// Turns a list of drawing operators plus argument indices into a GDI+ GraphicsPath scaled to a
/// target rectangle. BuildPath walks segments in order while a single cursor steps through
/// segmentIndices, and the ShapeGeometry3 instance resolves each index to a number. Every operator
/// consumes a fixed count of indices, so segments and segmentIndices must stay in step. Coordinates
/// live in a unitsX by unitsY space; they are scaled to width and height and then shifted by the
/// offsets, with ScaleX and ScaleY supplying the divisors.
/// </summary>
internal sealed class PathDefinition
{
    /// <summary>
    /// Holds the argument indices for all operators, read in sequence. MoveTo and LineTo take two
    /// each, ArcTo and QuadBezierTo four, CubicBezierTo six, and Close none.
    /// </summary>
    internal long[] segmentIndices;
    internal FormulaOperator[] segments;
    internal long unitsX;
    internal long unitsY;

    internal ArcDirection scale = ArcDirection.Normal;
    internal bool fillEnabled = true;
    internal bool strokeEnabled = true;

    internal PathDefinition(FormulaOperator[] operators, long[] indices, long widthUnits, long heightUnits, ArcDirection direction, bool fill, bool stroke)
    {
        unitsX = widthUnits;
        unitsY = heightUnits;
        segments = operators;
        segmentIndices = indices;
        scale = direction;
        fillEnabled = fill;
        strokeEnabled = stroke;
    }

    public System.Drawing.Drawing2D.GraphicsPath BuildPath(ShapeGeometry3 geometry, double[] values, GuideFlags[] flags, float offsetX, float offsetY, float width, float height, out bool closed)
    {
        int index = 0;
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        float currentX = 0f;
        float currentY = 0f;
        float firstX, firstY, secondX, secondY, endX, endY;
        long widthUnits = ScaleX();
        long heightUnits = ScaleY();
        float factorX = 1f;
        float factorY = 1f;
        // A non-positive unit count leaves the factor at 1, so values are used unscaled. For
        // example, unitsX 21600 with width 216 gives factorX 0.01.
        if (unitsX > 0L)
        {
            factorX = width / widthUnits;
        }
        if (unitsY > 0L)
        {
            factorY = height / heightUnits;
        }
        // Any Close operator sets this to true and nothing resets it, so one Close anywhere marks
        // the whole path closed.
        closed = false;
        foreach (FormulaOperator segment in segments)
        {
            switch (segment)
            {
                case FormulaOperator.Close:
                    path.CloseFigure();
                    closed = true;
                    break;
                case FormulaOperator.MoveTo:
                    // MoveTo opens a new figure and moves the cursor. Nothing is drawn until the
                    // next segment.
                    path.StartFigure();
                    currentX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    currentY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    break;
                case FormulaOperator.LineTo:
                    firstX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    firstY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    path.AddLine(currentX, currentY, firstX, firstY);
                    currentX = firstX;
                    currentY = firstY;
                    break;
                case FormulaOperator.ArcTo:
                    // The radii are scaled but not offset because they are lengths. The two angles
                    // come through GetScaledValue and are used as degrees below.
                    float radiusX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX;
                    float radiusY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY;
                    float startAngle = geometry.GetScaledValue(values, flags, segmentIndices[index++]);
                    float sweepAngle = geometry.GetScaledValue(values, flags, segmentIndices[index++]);
                    // A zero vertical radius would divide by zero in the radius formula below, so
                    // it is replaced with 0.5.
                    if (0f == radiusY)
                    {
                        radiusY = 0.5f;
                    }
                    // Arcs with negligible radii are skipped, and the cursor stays where it was.
                    if (System.Math.Abs(radiusX) + System.Math.Abs(radiusY) < 0.005)
                    {
                        break;
                    }
                    double startRadians = startAngle / 180f * System.Math.PI;
                    // When horizontal and vertical scaling differ by more than 0.01 percent, both
                    // angles are remapped with Atan2 through the scaled axes. This makes the arc
                    // start and end where the unscaled angles land after scaling.
                    if (factorX / factorY < 0.9999 || factorX / factorY > 1.0001)
                    {
                        double endRadians = (startAngle + sweepAngle) / 180f * System.Math.PI;
                        double scaledCos = System.Math.Cos(startRadians) * factorX;
                        startRadians = System.Math.Atan2(System.Math.Sin(startRadians) * factorY, scaledCos);
                        startAngle = (float)(startRadians * 180d / System.Math.PI);
                        scaledCos = System.Math.Cos(endRadians) * factorX;
                        float adjustedSweep = (float)(System.Math.Atan2(System.Math.Sin(endRadians) * factorY, scaledCos) * 180d / System.Math.PI) - startAngle;
                        // Atan2 wraps its results into -180..180, so the original sweep direction
                        // is restored. A sweep of -90 that remaps to +270 becomes -90 again, and a
                        // positive sweep that comes out negative gets 360 added.
                        if (sweepAngle < 0f && adjustedSweep > 0f)
                        {
                            sweepAngle = adjustedSweep - 360f;
                        }
                        else if (sweepAngle > 0f && adjustedSweep < 0f)
                        {
                            sweepAngle = adjustedSweep + 360f;
                        }
                        else
                        {
                            sweepAngle = adjustedSweep;
                        }
                    }
                    double cosine = System.Math.Cos(startRadians);
                    double sine = System.Math.Sin(startRadians);
                    // This is the distance from the ellipse center to its edge at the start angle:
                    // 1/sqrt(cos²/rx² + sin²/ry²). For example, rx 2 and ry 1 at angle 0 give 2.
                    // The cursor is taken as that edge point, so the center lies this far back
                    // along the angle.
                    double radius = System.Math.Sqrt(1d / (cosine * cosine / radiusX / radiusX + sine * sine / radiusY / radiusY));
                    float centerX = (float)(currentX - cosine * radius);
                    float centerY = (float)(currentY - sine * radius);
                    path.AddArc(centerX - radiusX, centerY - radiusY, radiusX * 2f, radiusY * 2f, startAngle, sweepAngle);
                    // With fewer than two points the path has no usable end, so the cursor falls
                    // back to the origin.
                    if (path.PointCount < 2)
                    {
                        currentX = currentY = 0f;
                        break;
                    }
                    // The arc's end is read back from the path instead of computed, so the cursor
                    // matches what GDI+ actually added.
                    System.Drawing.PointF[] points = path.PathPoints;
                    int pointCount = path.PointCount;
                    System.Drawing.PointF lastPoint = points[pointCount - 1];
                    currentX = lastPoint.X;
                    currentY = lastPoint.Y;
                    break;
                case FormulaOperator.QuadBezierTo:
                    firstX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    firstY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    endX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    endY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    // A quadratic curve is drawn as a cubic whose control points lie two thirds of
                    // the way from each end toward the single control point. From (0,0) with
                    // control (3,0) and end (3,3), they are (2,0) and (3,1).
                    path.AddBezier(currentX, currentY, currentX + (firstX - currentX) * 2f / 3f, currentY + (firstY - currentY) * 2f / 3f, endX + (firstX - endX) * 2f / 3f, endY + (firstY - endY) * 2f / 3f, endX, endY);
                    currentX = endX;
                    currentY = endY;
                    break;
                case FormulaOperator.CubicBezierTo:
                    firstX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    firstY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    secondX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    secondY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    endX = geometry.GetValue(values, flags, segmentIndices[index++]) * factorX + offsetX;
                    endY = geometry.GetValue(values, flags, segmentIndices[index++]) * factorY + offsetY;
                    path.AddBezier(currentX, currentY, firstX, firstY, secondX, secondY, endX, endY);
                    currentX = endX;
                    currentY = endY;
                    break;
            }
        }
        return path;
    }

    /// <summary>
    /// Returns unitsX, or 1 when it is zero or negative, so the result is always usable as a
    /// divisor.
    /// </summary>
    internal long ScaleX()
    {
        if (unitsX > 0L)
        {
            return unitsX;
        }
        return 1L;
    }

    internal long ScaleY()
    {
        if (unitsY > 0L)
        {
            return unitsY;
        }
        return 1L;
    }
}
