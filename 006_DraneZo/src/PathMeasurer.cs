/*
 * Finds the point at a given distance along an SVG path element, and on request the unit tangent
 * there. The first call walks the element's geometry through the walker callbacks. They record
 * each segment with its length in segments, add up traversedLength, and interpolate once the
 * running sum passes targetLength. Later calls replay the cached segments instead of walking
 * again. The cache is cleared when the reversed flag differs from the previous call. For a
 * reversed request, the recorded commands and points are turned around into a new segment list,
 * and the method calls itself once to measure along it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal sealed class PathMeasurer : SvgPathWalker
{
    /// <summary>
    /// End point of the last processed segment: the start for the next segment's length and
    /// interpolation, and the result when no segment hits the target.
    /// </summary>
    private PointF currentPoint;

    /// <summary>
    /// Point of the latest move; OnClosePath draws its closing line back to here.
    /// </summary>
    private PointF subpathStart;

    /// <summary>
    /// Sum of segment lengths up to and including the segment just processed.
    /// </summary>
    private double traversedLength;

    /// <summary>
    /// Requested distance after clamping to [0, totalLength] and conversion through Measurement.
    /// </summary>
    private double targetLength;

    /// <summary>
    /// Stays null until a segment reaches the target; every check also tests it for null, so the
    /// first hit is kept.
    /// </summary>
    private SvgPoint foundPoint;

    private SvgPoint tangent;

    private bool computeTangent;

    /// <summary>
    /// When true, the callbacks also record commands and points for the reversal rebuild.
    /// </summary>
    private bool reversed;

    /// <summary>
    /// Reused while segments holds a cache; otherwise read again from the path on each call.
    /// </summary>
    private double totalLength;

    private readonly SvgPathElement2 path;

    /// <summary>
    /// A move is stored with length 0 and one point, a line or close with its end point, and a
    /// curve with two control points and an end point. The point count tells lines from curves when
    /// replaying.
    /// </summary>
    private List<PathSegment> segments = new List<PathSegment>();

    /// <summary>
    /// Filled only in reversed mode, one letter per callback ('m', 'l' or 'c'), with points in walk
    /// order.
    /// </summary>
    private List<char> commands = new List<char>();

    private List<PointF> points = new List<PointF>();

    internal PathMeasurer(SvgPathElement2 a)
    {
        path = a;
    }

    internal SvgPoint GetTangent()
    {
        return tangent;
    }

    internal void SetTangent(SvgPoint a)
    {
        tangent = a;
    }

    internal SvgPoint GetPointAtLength(double a)
    {
        return GetPointAtLength(a, false, false);
    }

    /// <summary>
    /// b asks for the tangent to be updated as well; c measures along the path in reversed order.
    /// </summary>
    internal SvgPoint GetPointAtLength(double a, bool b, bool c)
    {
        var point = default(PointF);
        computeTangent = b;
        // Cached segments describe one direction only, so a direction change discards them all.
        if (reversed != c)
        {
            reversed = c;
            segments.Clear();
            commands.Clear();
            points.Clear();
        }

        totalLength = (segments.Count > 0) ? totalLength : path.GetTotalLength();
        // Example: with a total of 100, a request of -5 measures at 0 and 120 measures at 100.
        if (a < 0.0)
        {
            a = 0.0;
        }
        else if (a > totalLength)
        {
            a = totalLength;
        }

        foundPoint = null;
        targetLength = Measurement.CreateHzmSeventh(a).ConvertTo(TagKind.Option14);
        traversedLength = 0.0;
        if (segments.Count > 0)
        {
            var array = segments[0].GetPoints();
            // The first stored segment is the opening move; its single point is where replay
            // starts.
            subpathStart = (point = array[array.Length - 1]);
            currentPoint = point;
            foreach (var item in segments)
            {
                var num = item.GetLength();
                array = item.GetPoints();
                traversedLength += num;
                // One point is a move, line or close, and is interpolated as a straight line;
                // three points are a cubic curve.
                if (array.Length == 1)
                {
                    InterpolateLine(currentPoint, array[0], num);
                }

                if (array.Length == 3)
                {
                    InterpolateCurve(currentPoint, array[0], array[1], array[2], num);
                }

                currentPoint = array[array.Length - 1];
                CheckExactHit();
                // Stops at the first segment that reaches the target.
                if (foundPoint != null)
                {
                    var result = foundPoint;
                    return result;
                }
            }
        }
        else
        {
            // No cache yet: walk the geometry, which fills segments and interpolates during the
            // walk.
            var list = GeometryFactory3.CreateGeometry(path);
            if (list.Count == 0)
            {
                // An empty geometry gives a default point and leaves the cache empty.
                return new SvgPoint();
            }

            Begin(list);
            // Reversal needs more than two recorded commands; otherwise the result of the forward
            // walk is returned.
            if (c && commands.Count > 2)
            {
                // Example: commands m l l c with points p0, p1, p2, c1, c2, p3 reverse to c l l m
                // and p3, c2, c1, p2, p1, p0. Moving the trailing 'm' to the front gives m c l l,
                // which consumes those points as a valid path from p3 back to p0.
                commands.Reverse();
                points.Reverse();
                char item2 = commands.Last();
                commands.RemoveAt(commands.Count - 1);
                char c2 = commands[0];
                // A leading 'z' goes to the end so the closing segment stays last.
                if (c2 == 'z')
                {
                    commands.Add(c2);
                    commands.RemoveAt(0);
                }

                commands.Insert(0, item2);
                var list2 = new List<PathSegment>();
                // pointF is the reversed path's first point and the target of any 'z'; pointF2
                // tracks the current point for segment lengths.
                PointF pointF = points[0];
                var pointF2 = pointF;
                foreach (char item3 in commands)
                {
                    switch (item3)
                    {
                        case 'm':
                            {
                                var pointF5 = points[0];
                                points.RemoveAt(0);
                                list2.Add(
                                    new PathSegment(
                                        0.0,
                                        new PointF[1] {pointF5}));
                                pointF2 = pointF5;
                                break;
                            }

                        case 'l':
                            {
                                var pointF3 = points[0];
                                points.RemoveAt(0);
                                var num2 = GeometryHelpers.Distance(
                                    pointF2,
                                    pointF3);
                                list2.Add(
                                    new PathSegment(
                                        num2,
                                        new PointF[1] {pointF3}));
                                pointF2 = pointF3;
                                break;
                            }

                        case 'c':
                            {
                                var pointF4 = points[0];
                                points.RemoveAt(0);
                                PointF pointF5 = points[0];
                                points.RemoveAt(0);
                                PointF pointF6 = points[0];
                                points.RemoveAt(0);
                                var num2 = GeometryHelpers.ApproximateCurveLength(
                                    pointF2,
                                    pointF4,
                                    pointF5,
                                    pointF6);
                                list2.Add(
                                    new PathSegment(
                                        num2,
                                        new PointF[3]
                                        {
                                            pointF4,
                                            pointF5,
                                            pointF6
                                        }));
                                pointF2 = pointF6;
                                break;
                            }

                        case 'z':
                            {
                                var num2 = GeometryHelpers.Distance(
                                    pointF2,
                                    pointF);
                                list2.Add(
                                    new PathSegment(
                                        num2,
                                        new PointF[1] {pointF}));
                                break;
                            }
                    }
                }

                // With segments filled and reversed already equal to c, the recursive call takes
                // the cached branch.
                segments = list2;
                return GetPointAtLength(a, b, c);
            }
        }

        // With no hit, the last current point, the path's end, is returned after the same
        // conversion.
        return foundPoint ?? new SvgPoint(
            (float) Measurement.CreateHzmSixth(currentPoint.X)
                .ConvertTo(TagKind.Option15),
            (float) Measurement.CreateHzmSixth(currentPoint.Y)
                .ConvertTo(TagKind.Option15));
    }

    protected override void OnMoveTo(PointF a)
    {
        // Starts a new subpath: a zero-length segment that also becomes the close target. A target
        // of 0 is hit here.
        subpathStart = (currentPoint = a);
        segments.Add(
            new PathSegment(
                0.0,
                new PointF[1] {a}));
        if (reversed)
        {
            commands.Add('m');
            points.Add(a);
        }

        CheckExactHit();
    }

    protected override void OnLineTo(PointF a)
    {
        var num = GeometryHelpers.Distance(currentPoint, a);
        segments.Add(
            new PathSegment(
                num,
                new PointF[1] {a}));
        traversedLength += num;
        if (reversed)
        {
            commands.Add('l');
            points.Add(a);
        }

        InterpolateLine(currentPoint, a, num);
        currentPoint = a;
        CheckExactHit();
    }

    protected override void OnClosePath()
    {
        // A close is measured as a straight line back to subpathStart and is recorded as an 'l' in
        // reversed mode.
        var num = GeometryHelpers.Distance(currentPoint, subpathStart);
        segments.Add(
            new PathSegment(
                num,
                new PointF[1] {subpathStart}));
        traversedLength += num;
        if (reversed)
        {
            commands.Add('l');
            points.Add(subpathStart);
        }

        InterpolateLine(currentPoint, subpathStart, num);
        currentPoint = subpathStart;
        CheckExactHit();
    }

    protected override void OnCurveTo(
        PointF a,
        PointF b,
        PointF c)
    {
        // Curve length comes from an approximation, so positions along curves carry its error.
        var num = GeometryHelpers.ApproximateCurveLength(currentPoint, a, b, c);
        segments.Add(
            new PathSegment(
                num,
                new PointF[3] {a, b, c}));
        traversedLength += num;
        if (reversed)
        {
            commands.Add('c');
            points.Add(a);
            points.Add(b);
            points.Add(c);
        }

        InterpolateCurve(currentPoint, a, b, c, num);
        currentPoint = c;
        CheckExactHit();
    }

    private void CheckExactHit()
    {
        // Exact equality catches a target that lands on a segment end; the tangent is then
        // reported as (0, 0).
        if ((traversedLength == targetLength) && (foundPoint == null))
        {
            if (computeTangent)
            {
                SetTangent(new SvgPoint(0f, 0f));
            }

            foundPoint = new SvgPoint(
                (float) Measurement.CreateHzmSixth(currentPoint.X)
                    .ConvertTo(TagKind.Option15),
                (float) Measurement.CreateHzmSixth(currentPoint.Y)
                    .ConvertTo(TagKind.Option15));
        }
    }

    private void InterpolateCurve(PointF a, PointF b, PointF c, PointF d, double e)
    {
        if ((traversedLength > targetLength) && (foundPoint == null))
        {
            // Offset into this curve: the target minus the length accumulated before it.
            var num = targetLength - (traversedLength - e);
            var pointF = BezierMath.CubicPointAtLength(num, a, b, c, d);
            if (computeTangent)
            {
                var pointF2 = BezierMath.UnitTangentAtLength(num, a, b, c, d);
                SetTangent(new SvgPoint(pointF2.X, pointF2.Y));
            }

            foundPoint = new SvgPoint(
                (float) Measurement.CreateHzmSixth(pointF.X)
                    .ConvertTo(TagKind.Option15),
                (float) Measurement.CreateHzmSixth(pointF.Y)
                    .ConvertTo(TagKind.Option15));
        }
    }

    private void InterpolateLine(PointF a, PointF b, double c)
    {
        if ((traversedLength > targetLength) && (foundPoint == null))
        {
            // Example: from (0,0) to (10,0), length 10, traversedLength 15, target 8. The offset
            // is 8 - 5 = 3, giving the point (3, 0).
            var num = targetLength - (traversedLength - c);
            var num4 = num * (b.Y - a.Y) / c;
            var num3 = num * (b.X - a.X) / c;
            double num5 = a.X + num3;
            double num6 = a.Y + num4;
            if (computeTangent)
            {
                var pointF = BezierMath.UnitDirection(
                    a.X,
                    a.Y,
                    b.X,
                    b.Y);
                SetTangent(new SvgPoint(pointF.X, pointF.Y));
            }

            foundPoint = new SvgPoint(
                (float) Measurement.CreateHzmSixth(num5)
                    .ConvertTo(TagKind.Option15),
                (float) Measurement.CreateHzmSixth(num6)
                    .ConvertTo(TagKind.Option15));
        }
    }

    /// <summary>
    /// A segment's length and points, fixed at construction since both setters are private.
    /// </summary>
    private sealed class PathSegment
    {
        private double length;
        private PointF[] segmentPoints;

        public PathSegment(double a, PointF[] b)
        {
            SetLength(a);
            SetPoints(b);
        }

        internal double GetLength()
        {
            return length;
        }

        private void SetLength(double a)
        {
            length = a;
        }

        internal PointF[] GetPoints()
        {
            return segmentPoints;
        }

        private void SetPoints(PointF[] a)
        {
            segmentPoints = a;
        }
    }
}
