/// <summary>
/// Builds FilledShape objects, each holding one or more ShapePath2 paths, from point lists, arcs,
/// ellipses, pies, chords, rounded rectangles and runs of typed points. It also converts a curve
/// through points into cubic Bezier points. Point-based arcs go through CreateArc, which turns a
/// bounding rectangle and two points into start and sweep angles, while the angle-based variants
/// pass their angles through unchanged. Pies and chords add a BoundsGeometry line after the arc,
/// and FromSegmentTypes splits typed points into runs that AppendSegment adds to one path.
/// </summary>
internal sealed class PathFactory
{
    internal static FilledShape FromPoints(System.Drawing.PointF[] points, bool closed)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = ShapePath2.FromPoints(points, closed);
        shape.Add(path);
        return shape;
    }

    internal static FilledShape FromPointGroups(System.Drawing.PointF[][] groups, bool closed)
    {
        FilledShape shape = new FilledShape();
        // For a jagged array GetLength(0) is the number of groups, and each group becomes its own
        // path within the one shape.
        for (int i = 0; i < groups.GetLength(0); i++)
        {
            ShapePath2 path = ShapePath2.FromPoints(groups[i], closed);
            shape.Add(path);
        }
        return shape;
    }

    internal static FilledShape FromPolyline(System.Drawing.PointF[] points)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = ShapePath2.FromPolyline(points);
        shape.Add(path);
        return shape;
    }

    internal static FilledShape FromArc(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        ArcData arc = PathFactory.CreateArc(bounds, start, end);
        path.Add(arc);
        return shape;
    }

    internal static FilledShape FromArcAngles(System.Drawing.RectangleF bounds, float startAngle, float sweepAngle)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        ArcData arc = PathFactory.CreateArcFromAngles(bounds, startAngle, sweepAngle);
        path.Add(arc);
        return shape;
    }

    internal static FilledShape FromEllipse(System.Drawing.RectangleF bounds)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        // Both Empty points give the same direction from the center, so the sweep is zero and
        // CreateArc turns it into a full 360 degrees. The start angle still depends on where the
        // origin lies relative to the center.
        ArcData arc = PathFactory.CreateArc(bounds, System.Drawing.PointF.Empty, System.Drawing.PointF.Empty);
        path.Add(arc);
        return shape;
    }

    internal static FilledShape FromPie(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        ArcData arc = PathFactory.CreateArc(bounds, start, end);
        path.Add(arc);
        // The line adds the center and then the arc's start point, and the path is then marked
        // closed.
        BoundsGeometry line = new BoundsGeometry();
        line.GetPoints().Add(arc.GetCenter());
        line.GetPoints().Add(arc.GetStartPoint());
        path.Add(line);
        path.Closed(true);
        return shape;
    }

    internal static FilledShape FromPieAngles(System.Drawing.RectangleF bounds, float startAngle, float sweepAngle)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        ArcData arc = PathFactory.CreateArcFromAngles(bounds, startAngle, sweepAngle);
        path.Add(arc);
        // Unlike FromPie, this path is not marked closed after the center line is added.
        BoundsGeometry line = new BoundsGeometry();
        line.GetPoints().Add(arc.GetCenter());
        line.GetPoints().Add(arc.GetStartPoint());
        path.Add(line);
        return shape;
    }

    internal static FilledShape FromChord(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        ArcData arc = PathFactory.CreateArc(bounds, start, end);
        path.Add(arc);
        // The line holds only the arc's start point, with no center point as in the pie shapes.
        BoundsGeometry line = new BoundsGeometry();
        line.GetPoints().Add(arc.GetStartPoint());
        path.Add(line);
        return shape;
    }

    internal static FilledShape FromRoundedRectangle(System.Drawing.RectangleF bounds, System.Drawing.SizeF corner)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        path.Closed(true);
        // corner is the full size of each corner ellipse, so the straight edges stop half of it
        // short of each corner. With bounds (0,0,100,60) and corner (20,10), the outline starts at
        // (10,0), and the top-left arc fits in (0,0,20,10), running from (10,0) to (0,5).
        System.Drawing.SizeF halfCorner = new System.Drawing.SizeF(corner.Width / 2f, corner.Height / 2f);
        BoundsGeometry topEdge = new BoundsGeometry();
        topEdge.GetPoints().Add(new System.Drawing.PointF(bounds.Left + halfCorner.Width, bounds.Top));
        path.Add(topEdge);
        // The outline runs top edge, top-left, left edge, bottom-left, bottom edge, bottom-right,
        // right edge, top-right, which is counterclockwise on screen.
        ArcData topLeft = PathFactory.CreateArc(new System.Drawing.RectangleF(bounds.Left, bounds.Top, corner.Width, corner.Height), new System.Drawing.PointF(bounds.Left + halfCorner.Width, bounds.Top), new System.Drawing.PointF(bounds.Left, bounds.Top + halfCorner.Height));
        path.Add(topLeft);
        BoundsGeometry leftEdge = new BoundsGeometry();
        leftEdge.GetPoints().Add(new System.Drawing.PointF(bounds.Left, bounds.Bottom - halfCorner.Height));
        path.Add(leftEdge);
        ArcData bottomLeft = PathFactory.CreateArc(new System.Drawing.RectangleF(bounds.Left, bounds.Bottom - corner.Height, corner.Width, corner.Height), new System.Drawing.PointF(bounds.Left, bounds.Bottom - halfCorner.Height), new System.Drawing.PointF(bounds.Left + halfCorner.Width, bounds.Bottom));
        path.Add(bottomLeft);
        BoundsGeometry bottomEdge = new BoundsGeometry();
        bottomEdge.GetPoints().Add(new System.Drawing.PointF(bounds.Right - halfCorner.Width, bounds.Bottom));
        path.Add(bottomEdge);
        ArcData bottomRight = PathFactory.CreateArc(new System.Drawing.RectangleF(bounds.Right - corner.Width, bounds.Bottom - corner.Height, corner.Width, corner.Height), new System.Drawing.PointF(bounds.Right - halfCorner.Width, bounds.Bottom), new System.Drawing.PointF(bounds.Right, bounds.Bottom - halfCorner.Height));
        path.Add(bottomRight);
        BoundsGeometry rightEdge = new BoundsGeometry();
        rightEdge.GetPoints().Add(new System.Drawing.PointF(bounds.Right, bounds.Top + halfCorner.Height));
        path.Add(rightEdge);
        ArcData topRight = PathFactory.CreateArc(new System.Drawing.RectangleF(bounds.Right - corner.Width, bounds.Top, corner.Width, corner.Height), new System.Drawing.PointF(bounds.Right, bounds.Top + halfCorner.Height), new System.Drawing.PointF(bounds.Right - halfCorner.Width, bounds.Top));
        path.Add(topRight);
        return shape;
    }

    private static ArcData CreateArc(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end)
    {
        // Only the direction of start and end from the center matters, so the points need not lie
        // on the ellipse. Angles are measured with y flipped (center.Y minus the point's Y) and
        // then negated for the y-down drawing coordinates.
        System.Drawing.SizeF radius = new System.Drawing.SizeF(bounds.Width / 2f, bounds.Height / 2f);
        System.Drawing.PointF center = new System.Drawing.PointF(bounds.X + radius.Width, bounds.Y + radius.Height);
        float startRadians = (float)System.Math.Atan2((double)(center.Y - start.Y), (double)(start.X - center.X));
        float endRadians = (float)System.Math.Atan2((double)(center.Y - end.Y), (double)(end.X - center.X));
        ArcData arc = new ArcData();
        arc.SetLocation(bounds.Location);
        arc.SetSize(bounds.Size);
        arc.SetStartAngle((float)AngleConverter.ToDegrees(-startRadians));
        // Atan2 returns a value in (-π, π], and adding a full turn keeps the sweep in [0, 2π), so
        // the arc always runs from start to end the same way round. Example: bounds (0,0,100,100),
        // start (100,50) and end (50,0) give start 0 and end π/2, so ToDegrees receives 0 and
        // -π/2.
        if (endRadians < startRadians)
        {
            endRadians += 6.2831855f;
        }
        float sweepRadians = endRadians - startRadians;
        // Equal directions mean a full ellipse, and 360 is set as a positive value without
        // conversion.
        if (sweepRadians == 0f)
        {
            arc.SetSweepAngle(360f);
        }
        else
        {
            arc.SetSweepAngle((float)AngleConverter.ToDegrees(-sweepRadians));
        }
        return arc;
    }

    private static ArcData CreateArcFromAngles(System.Drawing.RectangleF bounds, float startAngle, float sweepAngle)
    {
        ArcData arc = new ArcData();
        arc.SetLocation(bounds.Location);
        arc.SetSize(bounds.Size);
        arc.SetStartAngle(startAngle);
        arc.SetSweepAngle(sweepAngle);
        return arc;
    }

    /// <summary>
    /// Builds one cubic segment from points[index] to points[index + 1]. The tangents are neighbor
    /// differences scaled by tension, and the control points sit a third of a tangent from each
    /// end. The previous index is clamped to 0 and the index after next to next, so the ends use
    /// the nearest points. Example with (0,0), (10,0), (20,10), index 0 and tension 0.5: tangents
    /// (5,0) and (10,5), controls (1.67,0) and (6.67,-1.67).
    /// </summary>
    private static System.Drawing.PointF[] CreateBezierSegment(System.Drawing.PointF[] points, int index, float tension)
    {
        System.Drawing.PointF[] segment = new System.Drawing.PointF[4];
        int previous = index - 1;
        if (previous < 0)
        {
            previous = 0;
        }
        int current = index;
        int next = index + 1;
        int afterNext = index + 2;
        if (afterNext > points.Length - 1)
        {
            afterNext = next;
        }
        System.Drawing.PointF startPoint = points[current];
        System.Drawing.PointF endPoint = points[next];
        System.Drawing.PointF startTangent = new System.Drawing.PointF(tension * (points[next].X - points[previous].X), tension * (points[next].Y - points[previous].Y));
        System.Drawing.PointF endTangent = new System.Drawing.PointF(tension * (points[afterNext].X - points[current].X), tension * (points[afterNext].Y - points[current].Y));
        System.Drawing.PointF firstControl = new System.Drawing.PointF((startTangent.X + 3f * startPoint.X) / 3f, (startTangent.Y + 3f * startPoint.Y) / 3f);
        System.Drawing.PointF secondControl = new System.Drawing.PointF((3f * endPoint.X - endTangent.X) / 3f, (3f * endPoint.Y - endTangent.Y) / 3f);
        segment[0] = startPoint;
        segment[1] = firstControl;
        segment[2] = secondControl;
        segment[3] = endPoint;
        return segment;
    }

    internal static System.Drawing.PointF[] CreateBezierPoints(System.Drawing.PointF[] points, bool closed, float tension)
    {
        int segmentCount = points.Length - 1;
        if (closed)
        {
            segmentCount++;
        }
        // Segments share endpoints, so n segments need 3n + 1 points. Each pass also writes the
        // next segment's first point, which the next pass writes again with the same value.
        System.Drawing.PointF[] result = new System.Drawing.PointF[segmentCount * 3 + 1];
        System.Drawing.PointF[] source;
        if (closed)
        {
            // For a closed curve the source is padded to [last, p0 ... pn-1, p0, p1] and indexes
            // shift by one, so the final segment runs from the last point back to p0 with wrapped
            // neighbors. Three points give six source entries, three segments and ten result
            // points.
            source = new System.Drawing.PointF[points.Length + 3];
            points.CopyTo(source, 1);
            source[0] = points[points.Length - 1];
            source[points.Length + 1] = source[1];
            source[points.Length + 2] = source[2];
        }
        else
        {
            // Open curves use the points directly, so n points give n - 1 segments.
            source = points;
        }
        for (int i = 0; i < segmentCount; i++)
        {
            int index = closed ? (i + 1) : i;
            System.Drawing.PointF[] segment = PathFactory.CreateBezierSegment(source, index, tension);
            result[i * 3] = segment[0];
            result[i * 3 + 1] = segment[1];
            result[i * 3 + 2] = segment[2];
            result[i * 3 + 3] = segment[3];
        }
        return result;
    }

    internal static FilledShape FromSegmentTypes(System.Drawing.PointF[] points, GlyphInfo[] types, bool closed)
    {
        FilledShape shape = new FilledShape();
        ShapePath2 path = new ShapePath2();
        shape.Add(path);
        path.Closed(closed);
        System.Collections.ArrayList segment = null;
        // Points are not collected until a Start point or a change of type creates the list.
        GlyphInfo previousType = GlyphInfo.Start;
        for (int i = 0; i < points.Length; i++)
        {
            // When the type changes, the finished run is flushed and the last point is carried
            // over, so the next run starts where the previous one ended; a Start point then drops
            // the carried point, so a new figure does not join the previous one.
            if (previousType != GlyphInfo.Start && previousType != types[i])
            {
                PathFactory.AppendSegment(ref path, segment, previousType);
                segment = new System.Collections.ArrayList();
                if (i > 0)
                {
                    segment.Add(points[i - 1]);
                }
            }
            // Consecutive Start points each reset the run, so only the last one is kept, and it
            // becomes the first point of the run that follows.
            if (types[i] == GlyphInfo.Start)
            {
                segment = new System.Collections.ArrayList();
            }
            if (segment != null)
            {
                segment.Add(points[i]);
            }
            previousType = types[i];
            // The last run is flushed with its own type, so a trailing Start run adds nothing.
            if (i == points.Length - 1)
            {
                PathFactory.AppendSegment(ref path, segment, previousType);
            }
        }
        return shape;
    }

    private static void AppendSegment(ref ShapePath2 path, System.Collections.ArrayList segment, GlyphInfo type)
    {
        if (segment == null)
        {
            return;
        }
        // Only Line runs, added as polygon points, and Bezier runs, added as Beziers, reach the
        // path; runs of any other type are dropped.
        if (type != GlyphInfo.Line)
        {
            if (type != GlyphInfo.Bezier)
            {
                return;
            }
            System.Drawing.PointF[] bezierPoints = new System.Drawing.PointF[segment.Count];
            segment.CopyTo(bezierPoints);
            path.AddBeziers(bezierPoints);
        }
        else
        {
            System.Drawing.PointF[] linePoints = new System.Drawing.PointF[segment.Count];
            segment.CopyTo(linePoints);
            path.AddPolygonPoints(linePoints);
        }
    }
}
