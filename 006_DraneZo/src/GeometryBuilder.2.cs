/// <summary>
/// Builds PathElement shapes. Each method creates a path, attaches a PathBuilder7 figure to it,
/// then fills that figure with point runs, arcs from ArcGeometry2 or ArcFactory, and short line
/// pieces. The arc variants differ in what follows the arc: nothing, a two-point line through the
/// arc's center and start, or a line holding only the start. CreateRoundedRectangle chains four
/// edges and four corner arcs into one figure. CreateSmoothCurve turns sample points into a cubic
/// Bezier point list through GetBezierSegment, and CreateSegmentedPath splits tagged points into
/// line and Bezier runs through FlushSegment.
/// </summary>
internal sealed class GeometryBuilder {
    internal static PathElement CreatePath(System.Drawing.PointF[] points, bool closed) {
        PathElement path = new PathElement();
        PathBuilder7 builder = PathBuilder7.ggqb(points, closed);
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        return path;
    }
    internal static PathElement CreateMultiPath(System.Drawing.PointF[][] figures, bool closed) {
        PathElement path = new PathElement();
        // Each inner array becomes its own figure in the same path, and all of them share one
        // closed flag. An empty outer array gives a path with no figures.
        foreach (System.Drawing.PointF[] figure in figures) {
            PathBuilder7 builder = PathBuilder7.ggqb(figure, closed);
            path.__n0e5adb02bc38ca699b6bf8d1(builder);
        }
        return path;
    }
    internal static PathElement CreateClosedPath(System.Drawing.PointF[] points) {
        PathElement path = new PathElement();
        PathBuilder7 builder = PathBuilder7.ggqe(points);
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        return path;
    }
    internal static PathElement CreateRectanglePath(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end) {
        PathElement path = new PathElement();
        PathBuilder7 builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        ArcGeometry2 arc = new ArcFactory().bhkk(bounds, start, end);
        builder.ggqj(arc);
        return path;
    }
    /// <summary>
    /// Builds the same single-arc figure as the overload above, but the arc comes from a start
    /// angle and a sweep instead of two points.
    /// </summary>
    internal static PathElement CreateRectanglePath(System.Drawing.RectangleF bounds, float startAngle, float sweepAngle) {
        PathElement path = new PathElement();
        PathBuilder7 builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        ArcGeometry2 arc = new ArcGeometry2(bounds, startAngle, sweepAngle);
        builder.ggqj(arc);
        return path;
    }
    internal static PathElement CreateRectangleOutline(System.Drawing.RectangleF bounds) {
        PathElement path = new PathElement();
        PathBuilder7 builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        ArcGeometry2 arc = new ArcGeometry2(bounds);
        builder.ggqj(arc);
        return path;
    }
    internal static PathElement CreateArcPath(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end) {
        PathElement path = new PathElement();
        PathBuilder7 builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        // Unlike the point overload of CreateRectanglePath, this call passes ruj.Clockwise to the
        // factory.
        ArcGeometry2 arc = new ArcFactory().bhkk(bounds, start, end, ruj.Clockwise);
        builder.ggqj(arc);
        // After the arc, a line holding the arc's center and then its start point is added to the
        // same figure.
        BitmapElement line = new BitmapElement();
        line.crsv().Add(arc.GetCenter());
        line.crsv().Add(arc.GetStartPoint());
        builder.__n0e5adb02bc38ca699b6bf8d1(line);
        return path;
    }
    internal static PathElement CreateArcPath(System.Drawing.RectangleF bounds, float startAngle, float sweepAngle) {
        PathElement path = new PathElement();
        PathBuilder7 builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        ArcGeometry2 arc = new ArcGeometry2(bounds, startAngle, sweepAngle);
        builder.ggqj(arc);
        BitmapElement line = new BitmapElement();
        line.crsv().Add(arc.GetCenter());
        line.crsv().Add(arc.GetStartPoint());
        builder.__n0e5adb02bc38ca699b6bf8d1(line);
        return path;
    }
    internal static PathElement CreateHalfArcPath(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end) {
        PathElement path = new PathElement();
        PathBuilder7 builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        ArcGeometry2 arc = new ArcFactory().bhkk(bounds, start, end, ruj.Clockwise);
        builder.ggqj(arc);
        // Only the arc's start point goes into this line, so the figure ends with a one-point line
        // after the arc.
        BitmapElement line = new BitmapElement();
        line.crsv().Add(arc.GetStartPoint());
        builder.__n0e5adb02bc38ca699b6bf8d1(line);
        return path;
    }
    internal static PathElement CreateRoundedRectangle(System.Drawing.RectangleF bounds, System.Drawing.SizeF cornerSize) {
        PathBuilder7 builder;
        ArcFactory arcs;
        BitmapElement topEdge;
        PathElement path = new PathElement();
        builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        BitmapElement rightEdge, bottomEdge, leftEdge;
        ArcGeometry2 topRight, bottomRight, bottomLeft, topLeft;
        // Corner arcs sit in boxes of cornerSize, so each straight edge stops half a corner short
        // of the sides. Example: bounds 0,0,100,50 with cornerSize 20x10 give radius 10x5, a top
        // edge from (10,0) to (90,0), and a top-right arc in box (80,0,20,10) from (90,0) to
        // (100,5).
        System.Drawing.SizeF radius = new System.Drawing.SizeF(cornerSize.Width / 2f, cornerSize.Height / 2f);
        topEdge = new BitmapElement();
        topEdge.crsv().Add(new System.Drawing.PointF(bounds.Left + radius.Width, bounds.Top));
        topEdge.crsv().Add(new System.Drawing.PointF(bounds.Right - radius.Width, bounds.Top));
        // The outline runs top edge, top-right arc, right edge, bottom-right arc, bottom edge,
        // bottom-left arc, left edge, top-left arc, and ends where the top edge began.
        builder.__n0e5adb02bc38ca699b6bf8d1(topEdge);
        arcs = new ArcFactory();
        topRight = arcs.bhkk(new System.Drawing.RectangleF(bounds.Right - cornerSize.Width, bounds.Top, cornerSize.Width, cornerSize.Height), new System.Drawing.PointF(bounds.Right - radius.Width, bounds.Top), new System.Drawing.PointF(bounds.Right, bounds.Top + radius.Height));
        builder.ggqj(topRight);
        rightEdge = new BitmapElement();
        // Every edge after the first holds only its end point. Its start is where the preceding
        // corner arc ends.
        rightEdge.crsv().Add(new System.Drawing.PointF(bounds.Right, bounds.Bottom - radius.Height));
        builder.__n0e5adb02bc38ca699b6bf8d1(rightEdge);
        bottomRight = arcs.bhkk(new System.Drawing.RectangleF(bounds.Right - cornerSize.Width, bounds.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height), new System.Drawing.PointF(bounds.Right, bounds.Bottom - radius.Height), new System.Drawing.PointF(bounds.Right - radius.Width, bounds.Bottom));
        builder.ggqj(bottomRight);
        bottomEdge = new BitmapElement();
        bottomEdge.crsv().Add(new System.Drawing.PointF(bounds.Left + radius.Width, bounds.Bottom));
        builder.__n0e5adb02bc38ca699b6bf8d1(bottomEdge);
        bottomLeft = arcs.bhkk(new System.Drawing.RectangleF(bounds.Left, bounds.Bottom - cornerSize.Height, cornerSize.Width, cornerSize.Height), new System.Drawing.PointF(bounds.Left + radius.Width, bounds.Bottom), new System.Drawing.PointF(bounds.Left, bounds.Bottom - radius.Height));
        builder.ggqj(bottomLeft);
        leftEdge = new BitmapElement();
        leftEdge.crsv().Add(new System.Drawing.PointF(bounds.Left, bounds.Top + radius.Height));
        builder.__n0e5adb02bc38ca699b6bf8d1(leftEdge);
        topLeft = arcs.bhkk(new System.Drawing.RectangleF(bounds.Left, bounds.Top, cornerSize.Width, cornerSize.Height), new System.Drawing.PointF(bounds.Left, bounds.Top + radius.Height), new System.Drawing.PointF(bounds.Left + radius.Width, bounds.Top));
        builder.ggqj(topLeft);
        return path;
    }
    /// <summary>
    /// Returns the start, two control points and end of a cardinal-spline piece from points[index]
    /// to points[index+1]. Each tangent is tension times the chord between the point's neighbours,
    /// and each control point lies a third of a tangent from its end. index+1 must be in range.
    /// </summary>
    private static System.Drawing.PointF[] GetBezierSegment(System.Drawing.PointF[] points, int index, float tension) {
        System.Drawing.PointF[] segment = new System.Drawing.PointF[4];
        int previous = index - 1;
        // The first point has no earlier neighbour, so the start point stands in for it.
        if (previous < 0) {
            previous = 0;
        }
        int next, afterNext;
        int current = index;
        next = index + 1;
        afterNext = index + 2;
        // Near the end of the array, the end point stands in for the missing neighbour after it.
        if (afterNext > points.Length - 1) {
            afterNext = next;
        }
        System.Drawing.PointF start = points[current];
        System.Drawing.PointF end = points[next];
        System.Drawing.PointF control1, control2;
        System.Drawing.PointF startTangent = new System.Drawing.PointF(tension * (points[next].X - points[previous].X), tension * (points[next].Y - points[previous].Y));
        System.Drawing.PointF endTangent = new System.Drawing.PointF(tension * (points[afterNext].X - points[current].X), tension * (points[afterNext].Y - points[current].Y));
        // Example: points (0,0), (3,0), (6,3), index 0 and tension 0.5 give a start tangent of
        // (1.5,0) and so control1 (0.5,0). The end tangent is (3,1.5), which gives control2
        // (2,-0.5).
        control1 = new System.Drawing.PointF((startTangent.X + 3f * start.X) / 3f, (startTangent.Y + 3f * start.Y) / 3f);
        control2 = new System.Drawing.PointF((3f * end.X - endTangent.X) / 3f, (3f * end.Y - endTangent.Y) / 3f);
        segment[0] = start;
        segment[1] = control1;
        segment[2] = control2;
        segment[3] = end;
        return segment;
    }
    /// <summary>
    /// An open curve gets one segment per pair of neighbours. A closed curve gets one more, running
    /// from the last point back to the first.
    /// </summary>
    internal static System.Drawing.PointF[] CreateSmoothCurve(System.Drawing.PointF[] points, bool closed, float tension) {
        int segmentCount = points.Length - 1;
        if (closed) {
            segmentCount++;
        }
        // Adjacent segments share end points, so n segments need 3n+1 slots. Three open points
        // give 7 slots, and three closed points give 10.
        System.Drawing.PointF[] result = new System.Drawing.PointF[segmentCount * 3 + 1];
        System.Drawing.PointF[] source;
        if (closed) {
            // Closed input is wrapped: the last point goes in front and the first two repeat at
            // the end, so every segment has neighbours on both sides. For p0, p1, p2 the source is
            // p2, p0, p1, p2, p0, p1.
            source = new System.Drawing.PointF[points.Length + 3];
            points.CopyTo(source, 1);
            source[0] = points[points.Length - 1];
            source[points.Length + 1] = source[1];
            source[points.Length + 2] = source[2];
        } else {
            source = points;
        }
        for (int segment = 0; segment < segmentCount; segment++) {
            // The wrapped array is shifted by one, so segment k starts at source index k+1.
            int start = closed ? segment + 1 : segment;
            System.Drawing.PointF[] bezier = GetBezierSegment(source, start, tension);
            result[segment * 3] = bezier[0];
            result[segment * 3 + 1] = bezier[1];
            result[segment * 3 + 2] = bezier[2];
            // This slot is overwritten by the next segment's start, which is the same point.
            result[segment * 3 + 3] = bezier[3];
        }
        return result;
    }
    /// <summary>
    /// kinds must be at least as long as points, with one tag per point.
    /// </summary>
    internal static PathElement CreateSegmentedPath(System.Drawing.PointF[] points, SegmentKind[] kinds, bool closed) {
        int index;
        System.Collections.Generic.List<System.Drawing.PointF> current;
        SegmentKind previous;
        PathBuilder7 builder;
        PathElement path = new PathElement();
        builder = new PathBuilder7();
        path.__n0e5adb02bc38ca699b6bf8d1(builder);
        builder.ggqa(closed);
        current = null;
        previous = SegmentKind.Start;
        for (index = 0; index < points.Length; index++) {
            // A Start tag flushes any open run and begins a new list. If the previous point was
            // also a Start, its list is replaced without being flushed.
            if (kinds[index] == SegmentKind.Start) {
                if (previous != SegmentKind.Start) {
                    FlushSegment(builder, current, previous);
                }
                current = new System.Collections.Generic.List<System.Drawing.PointF>();
                previous = SegmentKind.Start;
            }
            // A switch between Line and Bezier closes the current run and seeds the next one with
            // the previous point, so the two runs meet. Example: Start, Line, Line, Bezier,
            // Bezier, Bezier give a line run p0..p2 and a Bezier run p2..p5.
            if (previous != SegmentKind.Start && previous != kinds[index]) {
                FlushSegment(builder, current, previous);
                current = new System.Collections.Generic.List<System.Drawing.PointF>();
                if (index > 0) {
                    current.Add(points[index - 1]);
                }
            }
            // current stays null until a Start or a kind change creates a list, so points before
            // that are not collected.
            if (current != null) {
                current.Add(points[index]);
            }
            previous = kinds[index];
            // The last point flushes whatever run is still open.
            if (index == points.Length - 1) {
                FlushSegment(builder, current, previous);
            }
        }
        return path;
    }
    /// <summary>
    /// Bezier runs go to ggqi and Line runs go to ggqf. A null list or any other kind adds nothing.
    /// </summary>
    private static void FlushSegment(PathBuilder7 builder, System.Collections.Generic.List<System.Drawing.PointF> points, SegmentKind kind) {
        if (points == null) {
            return;
        }
        switch (kind) {
        case SegmentKind.Bezier:
            builder.ggqi(points.ToArray());
            break;
        case SegmentKind.Line:
            builder.ggqf(points.ToArray());
            break;
        }
    }
}
