/*
 * Turns a geometry section's coordinate rows into sampled polylines and their lengths. BuildPath
 * walks the rows in order and keeps a pen position in currentX and currentY. For each drawing row
 * a helper returns a point list, most of them starting at the pen, and AddSegment stores that list
 * with its length in the shared result and moves the pen to its last point. Move rows only move
 * the pen, Rel rows have their values multiplied by scaleX and scaleY first, and row types not
 * matched are skipped. The total length is summed after all rows are processed.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed partial class SegmentPathBuilder
{
    private readonly CoordinateCollection coordinates;
    private readonly double scaleX;
    private readonly double scaleY;
    /// <summary>
    /// Created anew by each BuildPath call and filled by AddSegment, so segments can only be added
    /// while BuildPath runs.
    /// </summary>
    private GeomValue result;
    /// <summary>
    /// Pen position: the end of the last stored or skipped segment, or the last move target.
    /// </summary>
    private double currentX;
    private double currentY;

    public SegmentPathBuilder(CoordinateCollection geom, double ellipseRX, double ellipseRY)
    {
        coordinates = geom;
        scaleX = ellipseRX;
        scaleY = ellipseRY;
    }

    public GeomValue BuildPath()
    {
        // Reset on each call, so the builder can be run again; until a move row, drawing starts at
        // the origin.
        result = new GeomValue();
        currentX = 0.0;
        currentY = 0.0;

        foreach (var coord in coordinates)
        {
            if (coord is MoveTo)
            {
                var mt = (MoveTo)coord;
                currentX = mt.X.Value;
                currentY = mt.Y.Value;
            }
            else if (coord is LineTo)
            {
                var lt = (LineTo)coord;
                AddLineSegment(lt.X.Value, lt.Y.Value);
            }
            else if (coord is ArcTo)
            {
                var at = (ArcTo)coord;
                // A is the bow: the distance from the mid point of the chord to the mid point of the arc.
                double chordX = at.X.Value - currentX;
                double chordY = at.Y.Value - currentY;
                double chordLen = Math.Sqrt(chordX * chordX + chordY * chordY);
                // The offset of length A, perpendicular to the chord and taken from the chord
                // midpoint, gives a third point on the arc. Example: from (0,0) to (2,0) with A =
                // 1, bowScale is 0.5 and that point is (1, -1). A zero-length chord gives a zero
                // offset.
                double bowScale = chordLen > 0.0 ? at.A.Value / chordLen : 0.0;
                AddSegment(ArcThroughPoints(new Point2D2(currentX, currentY), new Point2D2(at.X.Value, at.Y.Value), new Point2D2((currentX + at.X.Value) / 2.0 + chordY * bowScale, (currentY + at.Y.Value) / 2.0 - chordX * bowScale)));
            }
            else if (coord is EllipticalArcTo)
            {
                var eat = (EllipticalArcTo)coord;
                // The third point is (A, B); C is passed as an angle in degrees and D as the ax
                // factor of EllipticalArc.
                AddSegment(EllipticalArc(new Point2D2(currentX, currentY), new Point2D2(eat.X.Value, eat.Y.Value), new Point2D2(eat.A.Value, eat.B.Value), eat.C.Value, eat.D.Value));
            }
            else if (coord is PolylineTo)
            {
                var plt = (PolylineTo)coord;
                // The points come from A's formula text, not from the row's X and Y, so the pen
                // ends at the last parsed point.
                AddSegment(ParsePolyline(new Point2D2(currentX, currentY), plt.A.Ufe.F));
            }
            else if (coord is NURBSTo)
            {
                var nt = (NURBSTo)coord;
                AddSegment(NurbsCurve(new Point2D2(currentX, currentY), nt));
            }
            else if (coord is Ellipse)
            {
                var el = (Ellipse)coord;
                AddSegment(FullEllipse(el));
            }
            else if (coord is InfiniteLine)
            {
                // Stored as a two-point segment from (X, Y) to (X + A, Y + B), independent of the
                // pen, which then moves to the second point.
                var il = (InfiniteLine)coord;
                var pts = new List<Point2D2>();
                pts.Add(new Point2D2(il.X.Value, il.Y.Value));
                pts.Add(new Point2D2(il.X.Value + il.A.Value, il.Y.Value + il.B.Value));
                AddSegment(pts);
            }
            else if (coord is RelMoveTo)
            {
                var rm = (RelMoveTo)coord;
                // The scaled values replace the pen position outright; they are not added to it.
                currentX = rm.X.Value * scaleX;
                currentY = rm.Y.Value * scaleY;
            }
            else if (coord is RelLineTo)
            {
                var rl = (RelLineTo)coord;
                AddLineSegment(rl.X.Value * scaleX, rl.Y.Value * scaleY);
            }
            else if (coord is RelQuadBezTo)
            {
                var rq = (RelQuadBezTo)coord;
                AddSegment(QuadraticCurve(new Point2D2(currentX, currentY), new Point2D2(rq.A.Value * scaleX, rq.B.Value * scaleY), new Point2D2(rq.X.Value * scaleX, rq.Y.Value * scaleY)));
            }
            else if (coord is RelCubBezTo)
            {
                var rc = (RelCubBezTo)coord;
                AddSegment(CubicCurve(new Point2D2(currentX, currentY), new Point2D2(rc.A.Value * scaleX, rc.B.Value * scaleY), new Point2D2(rc.C.Value * scaleX, rc.D.Value * scaleY), new Point2D2(rc.X.Value * scaleX, rc.Y.Value * scaleY)));
            }
            else if (coord is RelEllipticalArcTo)
            {
                var re = (RelEllipticalArcTo)coord;
                // Only the points are scaled; the angle C and the factor D pass through unchanged.
                AddSegment(EllipticalArc(new Point2D2(currentX, currentY), new Point2D2(re.X.Value * scaleX, re.Y.Value * scaleY), new Point2D2(re.A.Value * scaleX, re.B.Value * scaleY), re.C.Value, re.D.Value));
            }
        }

        // The total is the sum of the stored segments' Scale values, their polyline lengths;
        // zero-length pieces were never stored and add nothing.
        result.TotalLength = 0.0;
        foreach (DataSeriesHolder segment in result.Segments)
        {
            result.TotalLength += segment.Scale;
        }

        return result;
    }

    /// <summary>
    /// Lists with fewer than two points are ignored and leave the pen where it is. Otherwise the
    /// pen moves to the last point even when the length is zero, but only pieces with positive
    /// length are stored, so a degenerate row still advances the position.
    /// </summary>
    private void AddSegment(List<Point2D2> pts)
    {
        if (pts.Count < 2)
            return;
        double len = PolylineLength(pts);
        var last = pts[pts.Count - 1];
        currentX = last.X;
        currentY = last.Y;

        if (len <= 0.0)
            return;
        var seg = new DataSeriesHolder();
        seg.Items.AddRange(pts);
        seg.Scale = len;
        result.Segments.Add(seg);
    }

    private void AddLineSegment(double x, double y)
    {
        var pts = new List<Point2D2>();
        pts.Add(new Point2D2(currentX, currentY));
        pts.Add(new Point2D2(x, y));
        AddSegment(pts);
    }

    /// <summary>
    /// Sums the straight distances between consecutive points: (0,0), (3,4), (3,10) gives 5 + 6 =
    /// 11, and a list of zero or one point gives 0.
    /// </summary>
    internal static double PolylineLength(List<Point2D2> pts)
    {
        double sum = 0.0;
        for (int i = 1; i < pts.Count; i++)
        {
            double dx = pts[i].X - pts[i - 1].X;
            double dy = pts[i].Y - pts[i - 1].Y;
            sum += Math.Sqrt(dx * dx + dy * dy);
        }
        return sum;
    }

    /// <summary>
    /// Maps an angle into (-π, π]; for example 3π/2 becomes -π/2.
    /// </summary>
    private static double NormalizeAngle(double a)
    {
        while (a > Math.PI) a -= Math.PI * 2.0;
        while (a <= -Math.PI) a += Math.PI * 2.0;
        return a;
    }

    private static Point2D2 Rotate(Point2D2 p, double r)
    {
        double c = Math.Cos(r), s = Math.Sin(r);
        return new Point2D2(p.X * c - p.Y * s, p.X * s + p.Y * c);
    }

    /// <summary>
    /// Eight steps per quarter turn, clamped to 2..1024: a sweep of π gives 16, π/2 gives 8 and a
    /// tiny sweep gives 2.
    /// </summary>
    private static int SegmentCount(double ang)
    {
        int count = (int)Math.Ceiling(Math.Abs(ang) / (Math.PI / 2.0) * 8);
        if (count < 2) count = 2;
        if (count > 1024) count = 1024;
        return count;
    }

    /// <summary>
    /// Samples the circle through start, mid and end. The sweep is the sum of the two normalized
    /// half-sweeps, start to mid and mid to end, so its sign sets the turning direction; with
    /// angles 0, π/2 and π it is π/2 + π/2 = π. When no circle is fitted the result is the straight
    /// chord.
    /// </summary>
    private static List<Point2D2> ArcThroughPoints(Point2D2 start, Point2D2 end, Point2D2 mid)
    {
        CircleFit arc = CircleFit.FromThreePoints(start, mid, end);
        var pts = new List<Point2D2>();
        pts.Add(start);
        if (arc == null)
        {
            pts.Add(end);
            return pts;
        }
        double a1 = Math.Atan2(start.Y - arc.CenterY, start.X - arc.CenterX);
        double m = Math.Atan2(mid.Y - arc.CenterY, mid.X - arc.CenterX);
        double a2 = Math.Atan2(end.Y - arc.CenterY, end.X - arc.CenterX);
        double ang = NormalizeAngle(m - a1) + NormalizeAngle(a2 - m);
        return SampleEllipse(arc.CenterX, arc.CenterY, arc.Radius, arc.Radius, a1, ang, start, end);
    }

    /// <summary>
    /// Start is kept as given and the final sample is replaced by end, so rounding in Cos and Sin
    /// cannot leave a gap before the next segment. A sweep below 1e-9 or a near-zero radius returns
    /// just the chord.
    /// </summary>
    private static List<Point2D2> SampleEllipse(double cx, double cy, double rx, double ry, double a0, double dAng, Point2D2 start, Point2D2 end)
    {
        var pts = new List<Point2D2>();
        pts.Add(start);
        if (Math.Abs(dAng) < 1.0e-9 || Math.Abs(rx) < 1.0e-12 || Math.Abs(ry) < 1.0e-12)
        {
            pts.Add(end);
            return pts;
        }

        int count = SegmentCount(dAng);
        for (int i = 1; i <= count; i++)
        {
            double a = a0 + dAng * i / count;
            pts.Add(new Point2D2(cx + rx * Math.Cos(a), cy + ry * Math.Sin(a)));
        }

        pts[pts.Count - 1] = end;
        return pts;
    }

    /// <summary>
    /// Works in a frame rotated by minus the angle, so the ellipse axes lie along x and y. rx is 1
    /// / ax, or 1 when ax is not above 1e-9, and y distances are divided by rx, which makes the
    /// ellipse a circle in that metric. The center lies on both scaled perpendicular bisectors, of
    /// start and end and of start and the third point, and is solved by Cramer's rule from the two
    /// LineCoefficients.
    /// </summary>
    private static List<Point2D2> EllipticalArc(Point2D2 start, Point2D2 end, Point2D2 ang, double angleDeg, double ax)
    {
        double a = angleDeg * Math.PI / 180.0;
        double rx = ax > 1.0e-9 ? 1.0 / ax : 1.0;
        Point2D2 p0 = Rotate(start, -a);
        Point2D2 p1 = Rotate(end, -a);
        Point2D2 p2 = Rotate(ang, -a);
        double rx2 = rx * rx;
        LineCoefficients c1 = new LineCoefficients(p0, p1, rx2);
        LineCoefficients c2 = new LineCoefficients(p0, p2, rx2);
        // The determinant is the cross product of the two chords divided by rx2, so a value near
        // zero means the three points are collinear; the circle fit through the unrotated points
        // is used instead.
        double det = c1.LineA * c2.LineB - c2.LineA * c1.LineB;
        if (Math.Abs(det) < 1.0e-12)
            return ArcThroughPoints(start, end, ang);
        double cx = (c1.LineC * c2.LineB - c2.LineC * c1.LineB) / det;
        double cy = (c1.LineA * c2.LineC - c2.LineA * c1.LineC) / det;
        double dx = p0.X - cx;
        double dy = (p0.Y - cy) / rx;
        // r is the radius along x and ry = r * rx is the radius along y.
        double r = Math.Sqrt(dx * dx + dy * dy);
        if (!(r > 1.0e-12))
            return new List<Point2D2> { start, end };
        double ry = r * rx;
        // Parametric angles of start, third point and end; as in ArcThroughPoints, the sweep is
        // built in two halves through the third point.
        double a0 = Math.Atan2((p0.Y - cy) / ry, (p0.X - cx) / r);
        double a2 = Math.Atan2((p2.Y - cy) / ry, (p2.X - cx) / r);
        double a1 = Math.Atan2((p1.Y - cy) / ry, (p1.X - cx) / r);
        double dAng = NormalizeAngle(a2 - a0) + NormalizeAngle(a1 - a2);
        if (Math.Abs(dAng) < 1.0e-9)
            return new List<Point2D2> { start, end };
        int count = SegmentCount(dAng);
        var pts = new List<Point2D2>();
        pts.Add(start);
        for (int i = 1; i <= count; i++)
        {
            double ca = a0 + dAng * i / count;
            // Each sample is computed in the aligned frame and rotated back by the angle.
            pts.Add(Rotate(new Point2D2(cx + r * Math.Cos(ca), cy + ry * Math.Sin(ca)), a));
        }
        pts[pts.Count - 1] = end;
        return pts;
    }

    /// <summary>
    /// Reads x,y pairs separated by ';' and appends them after start. Empty pieces, pieces with
    /// fewer than two fields and pairs that fail to parse are skipped, and fields after the second
    /// are ignored, so "1,2;3,4" gives start, (1,2), (3,4).
    /// </summary>
    private static List<Point2D2> ParsePolyline(Point2D2 start, string s)
    {
        var pts = new List<Point2D2>();
        pts.Add(start);
        string[] segs = s.Split(new char[] { ';' });
        foreach (string seg in segs)
        {
            if (seg.Length == 0)
                continue;
            string[] sp = seg.Split(new char[] { ',' });
            if (sp.Length >= 2)
            {
                double x = NumericParser.ParseDoubleOrDefault(sp[0], double.NaN);
                double y = NumericParser.ParseDoubleOrDefault(sp[1], double.NaN);
                if (!double.IsNaN(x) && !double.IsNaN(y))
                    pts.Add(new Point2D2(x, y));
            }
        }
        return pts;
    }

    /// <summary>
    /// Builds a weighted B-spline from the E formula: value 0 is the last knot, value 1 the degree,
    /// rounded and clamped to 1..25, and from index 4 on each group of four gives a control point's
    /// x, y, knot and weight, with a trailing partial group dropped. The pen position is control
    /// point 0, with knot 0 and weight D. An empty or unparsable formula, fewer than eight values
    /// or too few control points for the degree give a straight line to (X, Y).
    /// </summary>
    private static List<Point2D2> NurbsCurve(Point2D2 start, NURBSTo n)
    {
        Point2D2 end = new Point2D2(n.X.Value, n.Y.Value);
        string fs = n.E.Ufe.F;
        if (fs.Length == 0)
            return StraightLine(start, end);
        List<double> vals = ParseFormulaArgs(fs);
        if (vals.Count < 8)
            return StraightLine(start, end);

        double lastKnot = vals[0];
        int degree = (int)Math.Round((double)vals[1]);
        if (degree < 1) degree = 1;
        if (degree > 25) degree = 25;
        var ctrl = new List<Point2D2>();
        ctrl.Add(start);
        var weights = new List<double>();
        var knotsArr = new List<double>();
        for (int i = 4; i + 3 < vals.Count; i += 4)
        {
            ctrl.Add(new Point2D2(vals[i], vals[i + 1]));
            knotsArr.Add(vals[i + 2]);
            weights.Add(vals[i + 3]);
        }
        // D is the weight of the start point, which was added as control point 0. It is inserted
        // first, so it lines up by position with that control point.
        weights.Insert(0, n.D.Value);
        var knots = new List<double>();
        // The start point carries the first knot; each formula point carries its own knot.
        knots.Add(0.0);
        foreach (var knotVal in knotsArr)
        {
            double k = knotVal;
            // Knots are divided by the last knot so they end at 1, matching the degree + 1 closing
            // knots of 1; a non-positive last knot makes them all 0.
            knots.Add(lastKnot > 0.0 ? k / lastKnot : 0.0);
        }
        for (int i = 0; i <= degree; i++)
            knots.Add(1.0);
        if (knots.Count != ctrl.Count + degree + 1)
        {
            knots.Clear();
            for (int i = 0; i <= degree; i++)
                knots.Add(0.0);
            int interior = ctrl.Count - degree;
            if (interior < 1) interior = 1;
            for (int i = 1; i < interior; i++)
                knots.Add((double)i / interior);
            for (int i = 0; i <= degree; i++)
                knots.Add(1.0);
        }
        // A curve needs more control points than its degree: degree 3 with two formula points
        // gives three control points, so the straight line is returned.
        if (ctrl.Count <= degree || weights.Count != ctrl.Count)
            return StraightLine(start, end);
        return SampleNurbs(ctrl, weights, degree, knots);
    }

    private static List<Point2D2> StraightLine(Point2D2 start, Point2D2 end)
    {
        var list = new List<Point2D2>();
        list.Add(start);
        list.Add(end);
        return list;
    }

    /// <summary>
    /// Takes the text between the first '(' and the last ')' and parses each comma-separated field.
    /// A single field that is not a number, or no such pair of parentheses, gives an empty list.
    /// </summary>
    private static List<double> ParseFormulaArgs(string inner)
    {
        int start = inner.IndexOf('(');
        int end = inner.LastIndexOf(')');
        var list = new List<double>();
        if (start < 0 || end <= start)
            return list;
        string content = inner.Substring(start + 1, end - start - 1);
        string[] parts = content.Split(new char[] { ',' });
        foreach (var raw in parts)
        {
            double v = NumericParser.ParseDoubleOrDefault(raw.Trim(), double.NaN);
            if (double.IsNaN(v))
                return new List<double>();
            list.Add(v);
        }
        return list;
    }

    /// <summary>
    /// Samples the valid range knots[degree] to knots[n] with 16 steps per span and n - degree
    /// spans; 5 control points of degree 3 give 32 steps and 33 points. An empty or inverted range
    /// falls back to 0..1.
    /// </summary>
    private static List<Point2D2> SampleNurbs(List<Point2D2> ctrl, List<double> weights, int degree, List<double> knots)
    {
        int n = ctrl.Count;
        double tmin = (double)knots[degree];
        double tmax = (double)knots[n];
        if (!(tmax > tmin))
        {
            tmin = 0.0;
            tmax = 1.0;
        }

        int spans = n - degree;
        if (spans < 1) spans = 1;
        int steps = spans * 16;
        var pts = new List<Point2D2>();
        for (int i = 0; i <= steps; i++)
        {
            double u = tmin + (tmax - tmin) * i / steps;
            pts.Add(EvaluateNurbs(ctrl, weights, degree, knots, u));
        }
        return pts;
    }

    /// <summary>
    /// De Boor evaluation on homogeneous points. k is the span with knots[k] &lt;= u &lt;
    /// knots[k+1], stopped at n - 1 so that u at the end of the range still has a span. Points are
    /// multiplied by their weights, blended degree times in place and divided back by the blended
    /// weight; a knot interval of zero length blends with factor 0, and a near-zero weight returns
    /// the last control point.
    /// </summary>
    private static Point2D2 EvaluateNurbs(List<Point2D2> ctrl, List<double> weights, int degree, List<double> knots, double u)
    {
        int n = ctrl.Count;
        int k = degree;
        while (k < n - 1 && !(u < (double)knots[k + 1]))
            k++;
        WeightedPoint[] d = new WeightedPoint[n];
        for (int i = 0; i < n; i++)
            d[i] = new WeightedPoint(ctrl[i].X * (double)weights[i], ctrl[i].Y * (double)weights[i], (double)weights[i]);
        for (int r = 1; r <= degree; r++)
        {
            for (int j = k; j >= k - degree + r; j--)
            {
                double dt = (double)knots[j + degree - r + 1] - (double)knots[j];
                double w = dt > 1.0e-12 ? (u - (double)knots[j]) / dt : 0.0;
                d[j].WeightedX = (1.0 - w) * d[j - 1].WeightedX + w * d[j].WeightedX;
                d[j].WeightedY = (1.0 - w) * d[j - 1].WeightedY + w * d[j].WeightedY;
                d[j].Weight = (1.0 - w) * d[j - 1].Weight + w * d[j].Weight;
            }
        }
        if (Math.Abs(d[k].Weight) < 1.0e-12)
            return ctrl[ctrl.Count - 1];
        return new Point2D2(d[k].WeightedX / d[k].Weight, d[k].WeightedY / d[k].Weight);
    }

    /// <summary>
    /// Center is (X, Y), (A, B) is a point on the ellipse and C its rotation in degrees. After that
    /// point is rotated into the aligned frame, rx is chosen so the point lies on the ellipse whose
    /// other semi-axis is rx / D, where D below 1e-9 counts as 1, a circle. Sampling starts at the
    /// point's own angle and runs 64 steps back round to it, so the 65 points close the loop. A
    /// near-zero rx returns only the center, which AddSegment ignores.
    /// </summary>
    private static List<Point2D2> FullEllipse(Ellipse e)
    {
        Point2D2 c = new Point2D2(e.X.Value, e.Y.Value);
        Point2D2 r = new Point2D2(e.A.Value, e.B.Value);
        double angle = e.C.Value * Math.PI / 180.0;
        double ry = e.D.Value;
        if (ry < 1.0e-9)
            ry = 1.0;
        Point2D2 off = Rotate(r.Subtract(c), -angle);
        double rx = Math.Sqrt(off.X * off.X + off.Y * ry * (off.Y * ry));
        double rx2 = rx / ry;
        var pts = new List<Point2D2>();
        pts.Add(c);
        if (!(rx > 1.0e-12))
            return pts;
        double pos = Math.Atan2(off.Y * ry, off.X);
        int steps = 64;
        pts.Clear();
        for (int a = 0; a <= steps; a++)
        {
            double th = pos + 2.0 * Math.PI * a / steps;
            pts.Add(c.Add(Rotate(new Point2D2(rx * Math.Cos(th), rx2 * Math.Sin(th)), angle)));
        }
        return pts;
    }

    /// <summary>
    /// Bernstein form at 16 even steps, 17 points: at t = 0.5 the point is 0.25a + 0.5c + 0.25b.
    /// The last point is set to b exactly.
    /// </summary>
    internal static List<Point2D2> QuadraticCurve(Point2D2 a, Point2D2 c, Point2D2 b)
    {
        var list = new List<Point2D2>();
        list.Add(a);
        for (int i = 1; i <= 16; i++)
        {
            double t = (double)i / 16;
            double u = 1 - t;
            list.Add(new Point2D2(u * u * a.X + 2 * u * t * c.X + t * t * b.X, u * u * a.Y + 2 * u * t * c.Y + t * t * b.Y));
        }
        list[list.Count - 1] = b;
        return list;
    }

    /// <summary>
    /// Sampled like QuadraticCurve with cubic weights; at t = 0.5 they are 1/8, 3/8, 3/8 and 1/8.
    /// </summary>
    internal static List<Point2D2> CubicCurve(Point2D2 a, Point2D2 c, Point2D2 d, Point2D2 b)
    {
        var list = new List<Point2D2>();
        list.Add(a);
        for (int i = 1; i <= 16; i++)
        {
            double t = (double)i / 16;
            double u = 1 - t;
            double u0 = u * u * u;
            double u1 = 3 * u * u * t;
            double u2 = 3 * u * t * t;
            double u3 = t * t * t;
            list.Add(new Point2D2(u0 * a.X + u1 * c.X + u2 * d.X + u3 * b.X, u0 * a.Y + u1 * c.Y + u2 * d.Y + u3 * b.Y));
        }
        list[list.Count - 1] = b;
        return list;
    }

    /// <summary>
    /// Perpendicular bisector of a and b as LineA·x + LineB·y = LineC, in the metric where squared
    /// y distances are divided by rx2; each point on it is equally far from a and b in that metric.
    /// </summary>
    private sealed class LineCoefficients
    {
        public double LineA;
        public double LineB;
        public double LineC;

        public LineCoefficients(Point2D2 a, Point2D2 b, double rx2)
        {
            LineA = b.X - a.X;
            LineB = (b.Y - a.Y) / rx2;
            LineC = (b.X * b.X - a.X * a.X + (b.Y * b.Y - a.Y * a.Y) / rx2) / 2.0;
        }
    }

    /// <summary>
    /// Homogeneous point: x and y are already multiplied by the weight, so de Boor blending stays
    /// linear.
    /// </summary>
    private sealed class WeightedPoint
    {
        public double WeightedX;
        public double WeightedY;
        public double Weight;

        public WeightedPoint(double x, double y, double w)
        {
            WeightedX = x;
            WeightedY = y;
            Weight = w;
        }
    }

    private sealed partial class CircleFit
    {
        /// <summary>
        /// Circle found by FromThreePoints; ArcThroughPoints draws the straight chord when that fit
        /// is null.
        /// </summary>
        public double CenterX;
        public double CenterY;
        public double Radius;

        private CircleFit(double cx, double cy, double rx)
        {
            CenterX = cx;
            CenterY = cy;
            Radius = rx;
        }
    }
}
