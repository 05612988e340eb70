using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Calculates path operations from content stream of document page, makes polylines
/// and bezier curves from path operations and stores them in clip and fill GraphicsPath objects.
/// </summary>
internal sealed class GraphicsPathBuilder : ContentVisitorBase, IDisposable
{
    /// <summary>
    /// Initialize path builder.
    /// </summary>
    /// <param name="isVisible">Visibility flag.</param>
    /// <param name="drawingOrder">Drawing order flag.</param>
    internal GraphicsPathBuilder(bool isVisible, bool drawingOrder = false)
        : base(null)
    {
        clipToBBox = false;
        first = false;
        _isVisible = isVisible;
        _drawingOrder = drawingOrder;
    }

    private bool _isVisible;
    private bool _drawingOrder;
    private bool clipToBBox;
    private int _countPath;
    private GraphicsPath clipPath;
    private GraphicsPath fillPath;
    private Matrix matrix;
    private PointF clipStart;
    private PointF fillEnd;
    private bool first;

    internal GraphicsPath GetPrimaryPath()
    {
        return clipPath;
    }

    internal GraphicsPath GetSecondaryPath()
    {
        return fillPath;
    }

    internal Matrix GetTransform()
    {
        return matrix;
    }
    /// <summary>
    /// Starts a new figure and moves the clip pen to p without closing the current figure.
    /// </summary>
    void closeFigureClipPath(PointF p)
    {
        clipPath.StartFigure();
        clipStart = p;
    }

    void closeFigureFillPath(PointF p)
    {
        fillPath.StartFigure();
        fillEnd = p;
    }

    #region ContentVisitorBase Members

    /// <summary>
    /// The clip path uses even-odd filling for fill rule 0 and nonzero winding otherwise. A
    /// transform matrix is taken only when it is present and not invertible; otherwise the matrix
    /// field keeps its earlier value.
    /// </summary>
    internal override void OnEnterForm(PathElement2 pathElement)
    {
        _countPath = pathElement.GetPathList().Count;
        clipPath = new GraphicsPath(pathElement.GetFillRule() == 0 ? FillMode.Alternate : FillMode.Winding);
        fillPath = new GraphicsPath();
        if (pathElement.GetTransformMatrix() != null && !pathElement.GetTransformMatrix().IsInvertible())
        {
            matrix = MatrixConverter.ToDrawingMatrix(pathElement.GetTransformMatrix().AsNativeMatrix());
        }

    }

    internal override bool ShouldVisitAnnotation(ShapeGroup group)
    {
        clipToBBox = group.IsVisible();
        // Clip geometry is built when the builder is visible or the group asks for clipping. Fill
        // geometry is built only when the builder is not visible.
        bool update = _isVisible || clipToBBox;
        if (update)
        {
            closeFigureClipPath(group.GetAnchorPoint());
            if (group.ItemCount() == 0)
            {
                // A group with no items still adds a single point, so a bare move is kept as a
                // point in the clip path.
                clipPath.AddLines(new PointF[] { clipStart });
            }
        }
        fillEnd = group.GetAnchorPoint();
        return true;
    }

    internal override void OnAnnotation(ShapeGroup group)
    {
        if (group.IsCollapsed())
        {
            // Closing a collapsed group draws a line back to its anchor only if the fill path
            // already has a segment and the pen is elsewhere. The figure is closed only for a
            // single-path element drawn without drawing order.
            if (fillPath.PointCount > 1 && fillEnd != group.GetAnchorPoint())
            {
                fillPath.AddLine(fillEnd, group.GetAnchorPoint());
                if (_countPath == 1 && !_drawingOrder)
                {
                    fillPath.CloseFigure();
                }
            }
        }
        first = false;
    }

    internal override void OnShading(RotatedStamp arcInfo)
    {
        if (_isVisible || clipToBBox)
        {
            MakePolyline(clipStart, arcInfo.GetPosition(), arcInfo.GetSize(), arcInfo.GetRotation(),
            arcInfo.GetVisible(), arcInfo.GetDirection() == TextDirection.Clockwise,
            clipPath);
            clipStart = arcInfo.GetPosition();
        }
        if (!_isVisible && arcInfo.GetEnabled())
        {
            // first is true while the previous segment was enabled, so a new fill figure starts
            // only after a disabled segment or at the start of a group.
            if (!first)
            {
                closeFigureFillPath(fillEnd);
            }
            MakePolyline(fillEnd, arcInfo.GetPosition(), arcInfo.GetSize(), arcInfo.GetRotation(),
            arcInfo.GetVisible(), arcInfo.GetDirection() == TextDirection.Clockwise,
            fillPath);
        }
        fillEnd = arcInfo.GetPosition();
        // The fill pen always follows the segment end, even when nothing is drawn, so the next
        // enabled segment starts in the right place.
        first = arcInfo.GetEnabled();
    }

    internal override void OnPattern(ExpressionNode polylineInfo)
    {
        if (polylineInfo.GetPoints().Length == 0)
        {
            return;
        }

        if (_isVisible || clipToBBox)
        {
            // The current pen point is prepended so the polyline joins the previous segment, and
            // duplicates are dropped before the points reach AddLines.
            List<PointF> points = new List<PointF>() { clipStart };
            points.AddRange(polylineInfo.GetPoints());
            RemoveRepeatedPoints(points);
            clipStart = points[points.Count - 1];
            clipPath.AddLines(points.ToArray());
        }
        if (!_isVisible && polylineInfo.GetEnabled())
        {
            if (!first)
            {
                closeFigureFillPath(fillEnd);
            }
            List<PointF> fillPolyline = new List<PointF> { fillEnd };
            fillPolyline.AddRange(polylineInfo.GetPoints());
            RemoveRepeatedPoints(fillPolyline);
            fillPath.AddLines(fillPolyline.ToArray());

        }
        fillEnd = polylineInfo.GetPoints()[polylineInfo.GetPoints().Length - 1];
        first = polylineInfo.GetEnabled();
    }

    /// <summary>
    /// Removes only consecutive duplicates in place; for example [A, A, B, A] becomes [A, B, A].
    /// Expects at least one point.
    /// </summary>
    private static void RemoveRepeatedPoints(List<PointF> points)
    {
        PointF p = points[0];
        int i = 1;
        while (i < points.Count)
        {
            if (p == points[i])
            {
                points.RemoveAt(i);
            }
            else
            {
                p = points[i++];
            }
        }
    }


    internal override void MakedClosedBezier(ExpressionNode6 bezierInfo)
    {
        if (bezierInfo.GetPoints().Length == 0)
        {
            return;
        }

        if (_isVisible || clipToBBox)
        {
            // Points come in triples (two control points and an end point), each continuing from
            // the current pen. The length is assumed to be a multiple of 3.
            for (int i = 0; i < bezierInfo.GetPoints().Length; i += 3)
            {
                var p2 = bezierInfo.GetPoints()[i];
                var p3 = bezierInfo.GetPoints()[i + 1];
                var p4 = bezierInfo.GetPoints()[i + 2];

                // A degenerate curve is replaced by a straight line inside IsNotPoint. The pen is
                // not moved afterwards.
                if (!IsNotPoint(clipStart, p2, p3, p4, clipPath)) { continue; }

                clipPath.AddBezier(clipStart, p2, p3, p4);

                clipStart = p4;
            }
        }

        if (!_isVisible && bezierInfo.GetEnabled())
        {
            if (!first)
            {
                closeFigureFillPath(fillEnd);
            }

            for (int i = 0; i < bezierInfo.GetPoints().Length; i += 3)
            {
                var p2 = bezierInfo.GetPoints()[i];
                var p3 = bezierInfo.GetPoints()[i + 1];
                var p4 = bezierInfo.GetPoints()[i + 2];

                if (!IsNotPoint(fillEnd, p2, p3, p4, fillPath)) { continue; }

                fillPath.AddBezier(fillEnd, p2, p3, p4);

                fillEnd = p4;
            }
        }

        fillEnd = bezierInfo.GetPoints()[bezierInfo.GetPoints().Length - 1];
        first = bezierInfo.GetEnabled();
    }

    internal override void MakedClosedTriangleBezier(LeafHandle triangleBezierInfo)
    {
        if (triangleBezierInfo.GetPoints().Length == 0)
        {
            return;
        }

        if (_isVisible || clipToBBox)
        {
            // Points come in pairs (control point, end point) forming a quadratic curve. It is
            // raised to a cubic curve whose inner control points lie two thirds of the way from
            // each end toward the quadratic control point.
            for (int i = 0; i < triangleBezierInfo.GetPoints().Length; i += 2)
            {
                var p = triangleBezierInfo.GetPoints()[i + 1];

                var p2 = new PointF(GetBezierPointParameter(clipStart.X, triangleBezierInfo.GetPoints()[i].X),
                    GetBezierPointParameter(clipStart.Y, triangleBezierInfo.GetPoints()[i].Y));

                var p3 = new PointF(GetBezierPointParameter(p.X, triangleBezierInfo.GetPoints()[i].X),
                    GetBezierPointParameter(p.Y, triangleBezierInfo.GetPoints()[i].Y));

                if (!IsNotPoint(clipStart, p2, p3, p, clipPath)) { continue; }

                clipPath.AddBezier(clipStart, p2, p3, p);

                clipStart = p;
            }
        }

        if (!_isVisible && triangleBezierInfo.GetEnabled())
        {
            if (!first)
            {
                closeFigureFillPath(fillEnd);
            }
            for (int i = 0; i < triangleBezierInfo.GetPoints().Length; i += 2)
            {
                var p = triangleBezierInfo.GetPoints()[i + 1];

                var p2 = new PointF(GetBezierPointParameter(fillEnd.X, triangleBezierInfo.GetPoints()[i].X),
                    GetBezierPointParameter(fillEnd.Y, triangleBezierInfo.GetPoints()[i].Y));

                var p3 = new PointF(GetBezierPointParameter(p.X, triangleBezierInfo.GetPoints()[i].X),
                    GetBezierPointParameter(p.Y, triangleBezierInfo.GetPoints()[i].Y));

                if (!IsNotPoint(fillEnd, p2, p3, p, fillPath)) { continue; }

                fillPath.AddBezier(fillEnd, p2, p3, p);

                fillEnd = p;
            }
        }

        fillEnd = triangleBezierInfo.GetPoints()[triangleBezierInfo.GetPoints().Length - 1];
        first = triangleBezierInfo.GetEnabled();
    }

    #endregion


    /// <summary>
    /// Constructs polylines approximated ellipse arc and calculates arc endpoints.
    /// </summary>
    /// <param name="currentPoint">Start endpoint of the arc.</param>
    /// <param name="p">End point of the arc.</param>
    /// <param name="radius">X and Y radius of the arc.</param>
    /// <param name="angel">Angle between arc plane and x axis.</param>
    /// <param name="large">Should lage or small arc being approximated.</param>
    /// <param name="clockwise">Should be arc approximated counter-clockwise or clockwise.</param>
    /// <param name="path">Path to which approximated points should be added.</param>
    static private void MakePolyline(PointF currentPoint, PointF p, SizeF radius, float angel,
        bool large, bool clockwise, GraphicsPath path)
    {
        int i;
        PointF startPoint, startArcPoint, endArcPoint, endPoint;
        int bezierPartsNumber;
        List<PointF> arcPoints = GetPointsFromArcPath(
            currentPoint.X, currentPoint.Y,
            radius.Width, radius.Height,
            angel, large, clockwise,
            p.X, p.Y,
            out bezierPartsNumber);

        // -1 means the endpoints coincide and 0 means a radius is too small; both cases fall back
        // to a straight segment.
        if (bezierPartsNumber == -1)
        {
            path.AddLine(currentPoint, p);
            return;
        }

        if (bezierPartsNumber == 0)
        {
            path.AddLine(currentPoint, p);
            return;
        }

        // arcPoints holds one triple per cubic curve. Each curve starts at the previous triple's
        // end, or at currentPoint for the first one.
        for (i = 0; i < arcPoints.Count; i += 3)
        {
            startPoint = i == 0 ? currentPoint : arcPoints[i - 1];
            startArcPoint = arcPoints[i];
            endArcPoint = arcPoints[i + 1];
            endPoint = arcPoints[i + 2];

            if (!IsNotPoint(startPoint, startArcPoint, endArcPoint, endPoint, path))
                continue;

            path.AddBezier(startPoint, startArcPoint, endArcPoint, endPoint); ;
        }
    }

    /// <summary>
    /// Converts an endpoint-parameterised elliptical arc into up to four cubic Bézier segments. The
    /// list ends at (x, y), and its count is a multiple of 3.
    /// </summary>
    static List<PointF> GetPointsFromArcPath(
        float currentX, float currentY,
        float radX, float radY,
        float angle, bool largeFlag, bool sweepFlag,
        float x, float y,
        out int bezierPartsNumber)
    {
        bool findBezierParts = false;
        bezierPartsNumber = -1;
        // Compute the half distance between the two points
        float dx = (x - currentX) / 2;
        float dy = (y - currentY) / 2;

        float dp = dx * dx + dy * dy;

        // Returns with bezierPartsNumber = -1 when the endpoints are practically the same point.
        if (dp < 0.000000000001f)
            return null;

        if (!initSqrt(dp, 0.000000000001f, ref radX) || !initSqrt(dp, 0.000000000001f, ref radY))
        {
            bezierPartsNumber = 0;
            return null;
        }

        if (radX == 0 || radY == 0)
        {
            bezierPartsNumber = 0;
            return null;
        }

        // Convert angle from degrees to radians
        angle = -angle * 0.0174532925f;
        float cosAngle = (float)Math.Cos(angle);
        float sinAngle = (float)Math.Sin(angle);

        float tmp = dx * cosAngle - dy * sinAngle;
        dy = dx * sinAngle + dy * cosAngle;
        dx = tmp;

        // Scale the unit vector by the inverse of the radii.
        dx /= radX;
        dy /= radY;

        // Calculate the square of the length of the scaled vector
        dp = dx * dx + dy * dy;

        float lnratio, sinphi, cosphi;
        // For example, a half-chord that scales to length 2 doubles both radii, leaving the chord
        // as an exact diameter with the centre at its midpoint.
        if (dp > 1)
        {
            //  When the squared length is greater than one, the distance between the two point
            //  is greater than the diameter of the scaled circle.
            //  No ellipse of the specified radii can fit between the points, so scale the radii
            //  so that the ellipse will fit.
            lnratio = (float)Math.Sqrt(dp);
            radX *= lnratio;
            radY *= lnratio;

            // Since the radii are now bigger, the circle centered on the origin with half the diameter
            // equal to the distance between the points is a unit circle, so the
            // unit vector, which was divided by the radii above, is now the sine and cosine, which
            //  will give the point-joining circle center.
            cosphi = sinphi = 0;
            findBezierParts = true;
            dx /= lnratio;
            dy /= lnratio;
        }
        else
        {
            //  The radii will fit around the two points, so calculate the circle center
            //  by finding out one of the two coordinates of a right angled triangle formed
            //  with the point, the circle center, and halfway along the line connecting the
            //  two points.
            //  Determine the distance from the scaled circle center to the scaled
            //  circle intersection points of the circle which joins the two points and
            //  the scaled circle.
            lnratio = (float)Math.Sqrt((1 - dp) / dp);

            // This can have two possible solution, the choice depends on whether
            // the large arc flag and the sweep flag differ.
            if (largeFlag != sweepFlag)
            {
                sinphi = -lnratio * dy;
                cosphi = lnratio * dx;
            }
            else
            {
                sinphi = lnratio * dy;
                cosphi = -lnratio * dx;
            }
        }

        PointF p1 = new PointF(-dx - sinphi, -dy - cosphi);
        PointF p2 = new PointF(dx - sinphi, dy - cosphi);

        //Those are not final bezier coordinates, we should back-transform
        // them from the unit circle to the ellipse
        Matrix mat = new Matrix(cosAngle * radX, -sinAngle * radX, sinAngle * radY, cosAngle * radY,
            (x + currentX) / 2, (y + currentY) / 2);
        // Only for a fitting ellipse is the centre moved off the chord midpoint by the offset
        // computed above, expressed in device units.
        if (!findBezierParts)
        {
            mat.Translate(mat.Elements[0] * sinphi + mat.Elements[2] * cosphi,
                mat.Elements[1] * sinphi + mat.Elements[3] * cosphi, MatrixOrder.Append);
        }

        float cosTheta, sinTheta;
        findBezier(p1, p2, largeFlag, sweepFlag, out cosTheta, out sinTheta, out bezierPartsNumber);

        // h is the control-point distance factor for one sub-arc of the unit circle, negated for
        // counter-clockwise sweeps.
        float h = GetBezierP(cosTheta, 1);
        if (!sweepFlag)
            h = -h;

        sinphi = -h * p1.Y;
        cosphi = h * p1.X;

        List<PointF> points = new List<PointF>();
        // Each pass rotates p1 by one sub-arc angle. Its two control points are tangent offsets of
        // length h at both ends, which are then mapped back onto the ellipse.
        for (int i = 1; i < bezierPartsNumber; i++)
        {
            PointF p2tmp =
                new PointF(p1.X * cosTheta - p1.Y * sinTheta,
                             p1.X * sinTheta + p1.Y * cosTheta);

            float cx = -h * p2tmp.Y;
            float cy = h * p2tmp.X;

            PointF[] bezierPartPoints = new PointF[] {
                new PointF(p1.X + sinphi, p1.Y + cosphi),
                new PointF(p2tmp.X - cx, p2tmp.Y - cy),
                p2tmp };
            mat.TransformPoints(bezierPartPoints);

            points.AddRange(bezierPartPoints);
            p1 = p2tmp;
            sinphi = cx;
            cosphi = cy;
        }

        float x2 = -h * p2.Y;
        float y2 = h * p2.X;

        PointF[] pts = new PointF[] {
				new PointF(p1.X + sinphi, p1.Y + cosphi),
				new PointF(p2.X - x2, p2.Y - y2) };
        mat.TransformPoints(pts);
        mat.Dispose();
        points.AddRange(pts);

        // The exact target point is appended instead of the transformed one, so rounding does not
        // leave a gap at the end of the arc.
        points.Add(new PointF(x, y));
        return points;
    }

    /// <summary>
    /// Checks whether the squared radius exceeds the given product and resets a negative radius to zero in that case.
    /// </summary>
    /// <returns></returns>
    static bool initSqrt(float b, float c, ref float d)
    {
        // True when d^2 > b*c. A negative radius that passes is clamped to 0, and the caller then
        // treats it as a degenerate arc.
        bool isArc = d * d > b * c;
        if (isArc && d < 0)
        {
            d = 0;
        }
        return isArc;
    }

    /// <summary>
    /// Calculates amount of needed bezier parts and cosine and sine of the angle of one part.
    /// </summary>
    static void findBezier(PointF p0, PointF p1, bool largeFlag, bool sweepFlag, out float a, out float b, out int n)
    {
        a = p0.X * p1.X + p0.Y * p1.Y; // cos(theta)
        b = p0.X * p1.Y - p0.Y * p1.X; // sin(theta)

        // Parts: small arc under 90 degrees uses 1, small obtuse arc 2, large obtuse arc 3, large
        // acute arc 4. Splitting keeps each part at or below a quarter circle.
        if (a >= 0)
        {
            if (largeFlag)
                n = 4;
            else
            {
                n = 1;
                // With n = 1, a and b stay as the raw dot and cross product of the endpoints.
                return;
            }
        }
        else
        {
            if (largeFlag)
                n = 3;
            else
                n = 2;
        }

        float angle = (float)Math.Atan2(b, a);

        // The angle is forced positive for a clockwise sweep and negative otherwise, so the arc
        // goes the required way around.
        if (sweepFlag)
        {
            if (angle < 0)
                angle += (float)Math.PI * 2;
        }
        else
        {
            if (angle > 0)
                angle -= (float)Math.PI * 2;
        }


        angle /= n;
        a = (float)Math.Cos(angle);
        b = (float)Math.Sin(angle);
    }

    /// <summary>
    /// Calculates radius at which produced arc can be approximated with given precision.
    /// </summary>
    static float GetBezierP(float b, float a)
    {
        float pow = a * a;
        float x, y, v;
        v = 0;

        // With a = 1, x = cos^2(theta/2) and y = sin^2(theta/2). The result is 4(1 - cos(theta/2))
        // / (3 sin(theta/2)), the standard circular-arc control length. For 90 degrees this is
        // about 0.5523.
        x = (pow + b) / 2;

        if (x < 0)
        {
            return v;
        }

        y = pow - x;
        if (y <= 0)
        {
            return v;
        }

        y = (float)Math.Sqrt(y);
        x = (float)Math.Sqrt(x);
        v = 4 * (a - x) / 3;

        // Near-zero angles return 0 instead of dividing by a tiny sine.
        if (v <= y * 0.000001f)
            v = 0;
        else
            v = 4 * (a - x) / y / 3;

        return v;
    }

    /// <summary>
    /// Checks if at least one point in the array is no equal to another one.
    /// </summary>
    static bool IsNotPoint(PointF p0, PointF p1, PointF p2, PointF p3, GraphicsPath path)
    {
        // Coordinates are compared at two decimals. When all four points coincide, a line from p0
        // to p3 is added and false tells the caller to skip the curve.
        if (Math.Round(p0.X, 2) == Math.Round(p1.X, 2) &&
            Math.Round(p0.Y, 2) == Math.Round(p1.Y, 2) &&
            Math.Round(p1.X, 2) == Math.Round(p2.X, 2) &&
            Math.Round(p1.Y, 2) == Math.Round(p2.Y, 2) &&
            Math.Round(p2.X, 2) == Math.Round(p3.X, 2) &&
            Math.Round(p2.Y, 2) == Math.Round(p3.Y, 2))
        {
            path.AddLine(p0, p3);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the coordinate lying two thirds of the way from the start to the end value.
    /// </summary>
    private static float GetBezierPointParameter(float startPoint, float endPoint)
    {
        float parameter = (startPoint + 2 * endPoint) / 3;
        return parameter;
    }

    #region IDisposable Members

    /// <summary>
    /// Implement IDisposable.
    /// </summary>
    public void Dispose()
    {
        // Only the clip path is disposed here; the fill path and matrix are left to whoever holds
        // them.
        clipPath.Dispose();
    }

    #endregion

    public bool Accept<T>(NamedHolder<T> holder) where T : ItemContainer
    {
        return true;
    }

    public void Visit<T>(NamedHolder<T> holder) where T : ItemContainer
    {
    }
}
