/*
 * Builds ShapeGeometry objects from point lists, elliptical arcs, rounded rectangles and flagged
 * segment runs, and each one holds a single GeometryPath. The arc builders share one pattern:
 * create the path, add it to the section, build an ArcGeometry with one of the CreateArc
 * overloads, set the path origin to the arc's start point, and append the arc as curves.
 * ToBezierCurve and its helper GetBezierSegment turn a point list into cubic Bézier control points
 * using a tension factor. FromSegments splits a flagged point list into line and Bézier runs and
 * passes each run to AppendSegment.
 */
using System;
using System.Collections;
using System.Drawing;

internal sealed class GeometryPathBuilder
{
    public GeometryPathBuilder()
    {
    }

    /// <summary>
    /// Wraps the points in one path as given; FromPointGroups is the variant that rescales them.
    /// </summary>
    internal static ShapeGeometry FromPoints(PointF[] points, bool close)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = GeometryPath.FromPoints(points, close);
        section.Add2(path);
        return section;
    }

    /// <summary>
    /// Adds one path per inner array to the same section and divides every coordinate by 72 first,
    /// so (144, 36) becomes (2, 0.5); the input arrays are left unmodified.
    /// </summary>
    internal static ShapeGeometry FromPointGroups(PointF[][] points, bool close)
    {
        ShapeGeometry section = new ShapeGeometry();
        for (int i = 0; i < points.GetLength(0); i++)
        {
            PointF[] tmp = new PointF[points[i].Length];
            for (int j = 0; j < tmp.Length; j++)
                tmp[j] = new PointF(points[i][j].X / 72f, points[i][j].Y / 72f);
            GeometryPath path = GeometryPath.FromPoints(tmp, close);
            section.Add2(path);
        }
        return section;
    }

    /// <summary>
    /// Builds the path through GeometryPath.FromOpenPoints, so there is no close flag to pass.
    /// </summary>
    internal static ShapeGeometry FromPolyline(PointF[] points)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = GeometryPath.FromOpenPoints(points);
        section.Add2(path);
        return section;
    }

    /// <summary>
    /// Arc of the ellipse inscribed in arc, running from the direction of startPoint to the
    /// direction of endPoint as seen from the rectangle's centre; only the directions matter, so
    /// the points need not lie on the ellipse.
    /// </summary>
    internal static ShapeGeometry FromArcSegments(RectangleF arc, PointF startPoint, PointF endPoint)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        ArcGeometry arcSegment = CreateArc(arc, startPoint, endPoint);
        path.Origin(arcSegment.GetStartPoint());
        path.AppendCurves(arcSegment);
        return section;
    }

    /// <summary>
    /// Same as FromArcSegments, except the start and sweep angles are given directly and passed
    /// unchanged to the ArcGeometry.
    /// </summary>
    internal static ShapeGeometry FromRectangleAngles(RectangleF arc, float dStartAngle, float dSweepAngle)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        ArcGeometry arcSegment = CreateArc(arc, dStartAngle, dSweepAngle);
        path.Origin(arcSegment.GetStartPoint());
        path.AppendCurves(arcSegment);
        return section;
    }

    internal static ShapeGeometry FromRectangle(RectangleF arc)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        // Passing PointF.Empty for both points makes the two directions equal, so CreateArc picks
        // a 360 sweep and the path is the whole ellipse.
        ArcGeometry arcSegment = CreateArc(arc, PointF.Empty, PointF.Empty);
        path.Origin(arcSegment.GetStartPoint());
        path.AppendCurves(arcSegment);
        return section;
    }

    internal static ShapeGeometry FromArcSegmentsInches(RectangleF arc, PointF startPoint, PointF endPoint)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        ArcGeometry arcSegment = CreateArc(arc, startPoint, endPoint);
        path.Origin(arcSegment.GetStartPoint());
        path.AppendCurves(arcSegment);

        // Closes the arc with a straight segment from its end back to the origin; the two points
        // of that segment are multiplied by 72 while the arc itself is not, and the path is then
        // marked closed.
        PointPath polyLine = new PointPath();
        polyLine.GetPoints().Add(new PointF(arcSegment.GetEndPoint().X * 72f, arcSegment.GetEndPoint().Y * 72f));
        polyLine.GetPoints().Add(new PointF(path.Origin().X * 72f, path.Origin().Y * 72f));
        path.Add2(polyLine);

        path.Closed(true);

        return section;
    }

    internal static ShapeGeometry FromRectangleAnglesInches(RectangleF arc, float dStartAngle, float dSweepAngle)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        ArcGeometry arcSegment = CreateArc(arc, dStartAngle, dSweepAngle);
        path.Origin(arcSegment.GetStartPoint());
        path.AppendCurves(arcSegment);
        // Adds the same end-to-origin segment as FromArcSegmentsInches, but keeps the points
        // unscaled and leaves the path's closed flag as it was.
        PointPath polyLine = new PointPath();
        polyLine.GetPoints().Add(arcSegment.GetEndPoint());
        polyLine.GetPoints().Add(path.Origin());
        path.Add2(polyLine);
        return section;
    }

    internal static ShapeGeometry BuildArcWithChord(RectangleF arc, PointF startPoint, PointF endPoint)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        ArcGeometry arcSegment = CreateArc(arc, startPoint, endPoint);
        path.Origin(arcSegment.GetStartPoint());
        path.AppendCurves(arcSegment);
        // After the arc, a point list holding only the path origin is appended.
        PointPath polyLine = new PointPath();
        polyLine.GetPoints().Add(path.Origin());
        path.Add2(polyLine);
        return section;
    }

    /// <summary>
    /// aSize is the size of each corner ellipse, and each straight edge stops half of aSize short
    /// of a corner. Example: arc (0,0,100,50) with aSize (20,10) starts at (10,0), runs to (90,0),
    /// turns through the corner box (80,0,20,10) from -90 by 90, then goes down to (100,45), and so
    /// on round all four corners.
    /// </summary>
    internal static ShapeGeometry FromRoundedRectangle(RectangleF arc, SizeF aSize)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        section.Add2(path);
        SizeF halfASize = new SizeF(aSize.Width / 2, aSize.Height / 2);
        path.Origin(new PointF(arc.Left + halfASize.Width, arc.Top));

        PointPath polyLine = new PointPath();
        polyLine.GetPoints().Add(new PointF(arc.Right - halfASize.Width, arc.Top));
        path.Add2(polyLine);

        ArcGeometry rightTop = CreateArc(
            new RectangleF(arc.Right - aSize.Width, arc.Top, aSize.Width, aSize.Height),
            -90f, 90f);
        path.AppendCurves(rightTop);

        polyLine = new PointPath();
        polyLine.GetPoints().Add(new PointF(arc.Right, arc.Bottom - halfASize.Height));
        path.Add2(polyLine);

        ArcGeometry rightBot = CreateArc(
            new RectangleF(arc.Right - aSize.Width, arc.Bottom - aSize.Height, aSize.Width, aSize.Height),
            0f, 90f);
        path.AppendCurves(rightBot);

        polyLine = new PointPath();
        polyLine.GetPoints().Add(new PointF(arc.Left + halfASize.Width, arc.Bottom));
        path.Add2(polyLine);

        ArcGeometry leftBot = CreateArc(
            new RectangleF(arc.Left, arc.Bottom - aSize.Height, aSize.Width, aSize.Height),
            90f, 90f);
        path.AppendCurves(leftBot);

        polyLine = new PointPath();
        polyLine.GetPoints().Add(new PointF(arc.Left, arc.Top + halfASize.Height));
        path.Add2(polyLine);

        ArcGeometry leftTop = CreateArc(
            new RectangleF(arc.Left, arc.Top, aSize.Width, aSize.Height),
            180f, 90f);
        path.AppendCurves(leftTop);
        return section;
    }

    /// <summary>
    /// Both directions are measured from the centre with Y negated, so upward counts as positive;
    /// endAngle comes from startPoint and startAngle from endPoint. Example: rect (0,0,2,2) has
    /// centre (1,1); startPoint (2,1) gives 0 and endPoint (1,0) gives π/2, so the start is set
    /// from -0 and the sweep from -π/2.
    /// </summary>
    private static ArcGeometry CreateArc(RectangleF arc, PointF startPoint, PointF endPoint)
    {
        ArcGeometry result;
        SizeF tmp = new SizeF(arc.Width / 2, arc.Height / 2);
        PointF center = new PointF(arc.X + tmp.Width, arc.Y + tmp.Height);
        float endAngle = (float)Math.Atan2(center.Y - startPoint.Y, startPoint.X - center.X);
        float startAngle = (float)Math.Atan2(center.Y - endPoint.Y, endPoint.X - center.X);
        result = new ArcGeometry();
        result.SetLocation(arc.Location);
        result.SetSize(arc.Size);
        result.SetStartAngle((float)UnitConverter3.ToDegrees(-endAngle));
        if (startAngle < endAngle)
        {
            // Adds 2π, one full turn in radians, so that dif is never negative.
            startAngle += 6.2831855f;
        }
        float dif = startAngle - endAngle;
        // Equal directions, including two identical points, give a full turn instead of an empty
        // arc.
        if (dif == 0)
        {
            result.SetSweepAngle(360d);
        }
        else
        {
            result.SetSweepAngle((float)UnitConverter3.ToDegrees(-dif));
        }
        return result;
    }

    private static ArcGeometry CreateArc(RectangleF arc, float dStartAngle, float dSweepAngle)
    {
        ArcGeometry result = new ArcGeometry();
        result.SetLocation(arc.Location);
        result.SetSize(arc.Size);
        result.SetStartAngle(dStartAngle);
        result.SetSweepAngle(dSweepAngle);
        return result;
    }

    /// <summary>
    /// Returns one cubic segment from points[i] to points[i+1], so i+1 must be a valid index. Each
    /// inner control point moves off its end point along the chord between that point's neighbours,
    /// scaled by tension/3. At the ends, prev is clamped to 0 and the point after next is clamped
    /// to next. Example: (0,0),(3,0),(6,3) with i=0 and tension 1 gives control points (1,0) and
    /// (1,-1).
    /// </summary>
    private static PointF[] GetBezierSegment(PointF[] points, int i, float tension)
    {
        PointF[] pts = new PointF[4];
        int curPointInd;
        int nextPointInd;
        int nextAfterNextPointInd;
        int prevPointInd = i - 1;
        if (prevPointInd < 0)
        {
            prevPointInd = 0;
        }
        curPointInd = i;
        nextPointInd = i + 1;
        nextAfterNextPointInd = i + 2;
        if (nextAfterNextPointInd > points.Length - 1)
        {
            nextAfterNextPointInd = nextPointInd;
        }
        PointF pi1 = points[curPointInd];
        PointF pi2 = points[nextPointInd];
        PointF pv1;
        PointF pv2;
        PointF diff1 = new PointF(tension * (points[nextPointInd].X - points[prevPointInd].X), tension * (points[nextPointInd].Y - points[prevPointInd].Y));
        PointF diff2 = new PointF(tension * (points[nextAfterNextPointInd].X - points[curPointInd].X), tension * (points[nextAfterNextPointInd].Y - points[curPointInd].Y));
        pv1 = new PointF((diff1.X + 3 * pi1.X) / 3, (diff1.Y + 3 * pi1.Y) / 3);
        pv2 = new PointF((3 * pi2.X - diff2.X) / 3, (3 * pi2.Y - diff2.Y) / 3);
        pts[0] = pi1;
        pts[1] = pv1;
        pts[2] = pv2;
        pts[3] = pi2;
        return pts;
    }

    /// <summary>
    /// Produces count*3+1 points: each segment writes its four points starting at i*3, and the next
    /// segment overwrites the shared end with its identical start, so neighbouring segments join.
    /// Open input of n points gives n-1 segments and closed input gives n; for example, 3 open
    /// points give 7 result points.
    /// </summary>
    internal static PointF[] ToBezierCurve(PointF[] points, bool close, float tension)
    {
        int count = points.Length - 1;
        if (close)
            count++;
        PointF[] result = new PointF[count * 3 + 1];
        PointF[] ptsLocal;
        if (close)
        {
            // A closed curve is padded to [last, p0..pn-1, p0, p1] and each segment is read from
            // index i+1, so every segment has real neighbours on both sides and the last one wraps
            // back to p0; this needs at least two points.
            ptsLocal = new PointF[points.Length + 3];
            points.CopyTo(ptsLocal, 1);

            ptsLocal[0] = points[points.Length - 1];

            ptsLocal[points.Length + 1] = ptsLocal[1];
            ptsLocal[points.Length + 2] = ptsLocal[2];
        }
        else
        {
            ptsLocal = points;
        }

        for (int i = 0; i < count; i++)
        {
            int currentPointInd = close ? i + 1 : i;
            PointF[] cs = GeometryPathBuilder.GetBezierSegment(ptsLocal, currentPointInd, tension);
            result[i * 3] = cs[0];
            result[i * 3 + 1] = cs[1];
            result[i * 3 + 2] = cs[2];
            result[i * 3 + 3] = cs[3];
        }
        return result;
    }

    /// <summary>
    /// points and pointTypes are read in step, so pointTypes must be at least as long as points;
    /// the path is constructed at points[0].
    /// </summary>
    internal static ShapeGeometry FromSegments(PointF[] points, PathSegmentFlags[] pointTypes, bool close)
    {
        ShapeGeometry section = new ShapeGeometry();
        GeometryPath path = new GeometryPath(points[0]);
        section.Add2(path);

        path.Closed(close);
        ArrayList tmpPoints = null;
        PathSegmentFlags prevPointType = PathSegmentFlags.Start;
        for (int i = 0; i < points.Length; i++)
        {
            // A Start point flushes the pending run and begins a new run that includes it; that
            // run then takes the type of the points that follow.
            if (pointTypes[i] == PathSegmentFlags.Start)
            {
                AppendSegment(ref path, tmpPoints, prevPointType);
                tmpPoints = new ArrayList();
                prevPointType = PathSegmentFlags.Start;
            }
            // When the type changes between non-Start flags, the run is flushed and the next run
            // is seeded with the previous point, which keeps the pieces connected. Example: types
            // Start, Line, Line, Bezier, Bezier, Bezier give a line run p0..p2 and a Bézier run
            // p2..p5.
            if (prevPointType != PathSegmentFlags.Start && prevPointType != pointTypes[i])
            {
                AppendSegment(ref path, tmpPoints, prevPointType);
                tmpPoints = new ArrayList();
                //to save segments connected
                if (i > 0)
                    tmpPoints.Add(points[i - 1]);
            }
            if (tmpPoints != null)
                tmpPoints.Add(points[i]);
            prevPointType = pointTypes[i];
            // The last point flushes whatever run is still open.
            if (i == points.Length - 1)
                AppendSegment(ref path, tmpPoints, prevPointType);
        }
        return section;
    }

    /// <summary>
    /// A null run appends nothing, and neither does a run whose type is a flag other than Bezier or
    /// Line, Start included.
    /// </summary>
    private static void AppendSegment(ref GeometryPath geometry, ArrayList tmpPoints, PathSegmentFlags prevPointType)
    {
        if (tmpPoints != null)
        {
            switch (prevPointType)
            {
                case PathSegmentFlags.Bezier:
                    geometry.AppendBeziers((PointF[])tmpPoints.ToArray(typeof(PointF)));
                    break;
                case PathSegmentFlags.Line:
                    geometry.AppendPoints((PointF[])tmpPoints.ToArray(typeof(PointF)));
                    break;
            }
        }
    }
}
