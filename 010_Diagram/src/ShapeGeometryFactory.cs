/*
 * Builds ShapeGeometry objects from point lists, arcs and point-type arrays. Each geometry builder
 * creates a ShapeGeometry, adds one GeometryPath and fills it with point runs (PointPath) and arc
 * curves (ArcGeometry via AppendCurves). Only CreatePathFromPolylines adds more than one path.
 * CreateSmoothCurvePath instead returns a flat PointF array of cubic Bezier control points built
 * by ComputeBezierSegment. CreatePathFromSegmentTypes groups points into typed runs and lets
 * AppendSegment hand each run to the path.
 */
using System.Drawing;
using System.Collections;

internal sealed class ShapeGeometryFactory {
    public ShapeGeometryFactory() { }

    /// <summary>
    /// The closed flag goes straight to GeometryPath.FromPoints.
    /// </summary>
    internal static ShapeGeometry CreatePath(PointF[] points, bool closed) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath value = GeometryPath.FromPoints(points, closed);
        geometry.Add2(value);
        return geometry;
    }

    /// <summary>
    /// Adds one GeometryPath per polyline in array order, all with the same closed flag.
    /// </summary>
    internal static ShapeGeometry CreatePathFromPolylines(PointF[][] polylines, bool closed) {
        ShapeGeometry result = new ShapeGeometry();
        foreach (PointF[] polyline in polylines) {
            GeometryPath value = GeometryPath.FromPoints(polyline, closed);
            result.Add2(value);
        }
        return result;
    }

    /// <summary>
    /// Uses FromOpenPoints, so no closed flag is passed.
    /// </summary>
    internal static ShapeGeometry CreatePathFromPoints(PointF[] points) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath value = GeometryPath.FromOpenPoints(points);
        geometry.Add2(value);
        return geometry;
    }

    /// <summary>
    /// ArcAngleCalculator.Calculate derives the arc inside bounds from the given start and end
    /// points.
    /// </summary>
    internal static ShapeGeometry CreateArcPath(RectangleF bounds, PointF start, PointF end) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        // The path is added to the geometry before its curves are appended; the other single-path
        // builders keep the same order.
        geometry.Add2(path);
        ArcGeometry value = new ArcAngleCalculator().Calculate(bounds, start, end);
        path.AppendCurves(value);
        return geometry;
    }

    internal static ShapeGeometry CreateEllipsePath(RectangleF bounds, float startAngle, float sweepAngle) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        ArcGeometry value = new ArcGeometry(bounds, startAngle, sweepAngle);
        path.AppendCurves(value);
        return geometry;
    }

    internal static ShapeGeometry CreateRectanglePath(RectangleF bounds) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        // The one-argument ArcGeometry constructor receives only the bounds, with no angles.
        ArcGeometry value = new ArcGeometry(bounds);
        path.AppendCurves(value);
        return geometry;
    }

    internal static ShapeGeometry CreateArcWithLines(RectangleF bounds, PointF start, PointF end) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        // The direction is fixed to Clockwise. After the arc, one PointPath adds arc.ggf() and
        // then arc.gfy() to the same path.
        ArcGeometry arc = new ArcAngleCalculator().CalculateWithMode(bounds, start, end, ArcDirection.Clockwise);
        path.AppendCurves(arc);
        PointPath line = new PointPath();
        line.GetPoints().Add(arc.ggf());
        line.GetPoints().Add(arc.gfy());
        path.Add2(line);
        return geometry;
    }

    internal static ShapeGeometry CreateArcWithLinesSized(RectangleF bounds, float startAngle, float sweepAngle) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        ArcGeometry arc = new ArcGeometry(bounds, startAngle, sweepAngle);
        path.AppendCurves(arc);
        PointPath line = new PointPath();
        line.GetPoints().Add(arc.ggf());
        line.GetPoints().Add(arc.gfy());
        path.Add2(line);
        return geometry;
    }

    internal static ShapeGeometry CreateArcWithLine(RectangleF bounds, PointF start, PointF end) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        ArcGeometry arc = new ArcAngleCalculator().CalculateWithMode(bounds, start, end, ArcDirection.Clockwise);
        path.AppendCurves(arc);
        PointPath line = new PointPath();
        // Unlike CreateArcWithLines, only arc.gfy() is added after the arc.
        line.GetPoints().Add(arc.gfy());
        path.Add2(line);
        return geometry;
    }

    /// <summary>
    /// Traces the outline from the top edge: straight runs between the corners, with each corner
    /// arc drawn inside a corner-sized box from the midpoint of one box edge to the next. With
    /// bounds (0,0,100,50) and corner (20,10), the halves are (10,5): top line (10,0)-(90,0), arc
    /// in (80,0,20,10) to (100,5), line to (100,45), arc to (90,50), line to (10,50), arc to
    /// (0,45), line to (0,5), and an arc back to (10,0).
    /// </summary>
    internal static ShapeGeometry CreateRoundedRectanglePath(RectangleF bounds, SizeF corner) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        // Half of the corner size; each straight edge stops this far from a bounds corner, where
        // the corner arc's start or end point lies.
        SizeF sizeF = new SizeF(corner.Width / 2f, corner.Height / 2f);
        PointPath line = new PointPath();
        line.GetPoints().Add(new PointF(bounds.Left + sizeF.Width, bounds.Top));
        line.GetPoints().Add(new PointF(bounds.Right - sizeF.Width, bounds.Top));
        path.Add2(line);
        ArcAngleCalculator calculator = new ArcAngleCalculator();
        ArcGeometry arc = calculator.Calculate(new RectangleF(bounds.Right - corner.Width, bounds.Top, corner.Width, corner.Height), new PointF(bounds.Right - sizeF.Width, bounds.Top), new PointF(bounds.Right, bounds.Top + sizeF.Height));
        path.AppendCurves(arc);
        // The remaining runs carry only their end point, which is also the start point passed to
        // the next arc.
        PointPath line2 = new PointPath();
        line2.GetPoints().Add(new PointF(bounds.Right, bounds.Bottom - sizeF.Height));
        path.Add2(line2);
        ArcGeometry arc2 = calculator.Calculate(new RectangleF(bounds.Right - corner.Width, bounds.Bottom - corner.Height, corner.Width, corner.Height), new PointF(bounds.Right, bounds.Bottom - sizeF.Height), new PointF(bounds.Right - sizeF.Width, bounds.Bottom));
        path.AppendCurves(arc2);
        PointPath line3 = new PointPath();
        line3.GetPoints().Add(new PointF(bounds.Left + sizeF.Width, bounds.Bottom));
        path.Add2(line3);
        ArcGeometry arc3 = calculator.Calculate(new RectangleF(bounds.Left, bounds.Bottom - corner.Height, corner.Width, corner.Height), new PointF(bounds.Left + sizeF.Width, bounds.Bottom), new PointF(bounds.Left, bounds.Bottom - sizeF.Height));
        path.AppendCurves(arc3);
        PointPath line4 = new PointPath();
        line4.GetPoints().Add(new PointF(bounds.Left, bounds.Top + sizeF.Height));
        path.Add2(line4);
        ArcGeometry arc4 = calculator.Calculate(new RectangleF(bounds.Left, bounds.Top, corner.Width, corner.Height), new PointF(bounds.Left, bounds.Top + sizeF.Height), new PointF(bounds.Left + sizeF.Width, bounds.Top));
        path.AppendCurves(arc4);
        return geometry;
    }

    /// <summary>
    /// Returns the four control points of the cubic Bezier from points[index] to points[index + 1].
    /// Tangents are tension times a chord: at the start points[index + 1] - points[index - 1], with
    /// index - 1 clamped to 0; at the end points[index + 2] - points[index], with index + 2 clamped
    /// to index + 1 past the end. The points (0,0),(10,0),(20,10) with index 0 and tension 0.5 give
    /// tangents (5,0) and (10,5), so the result is (0,0),(1.667,0),(6.667,-1.667),(10,0). index + 1
    /// must be a valid index.
    /// </summary>
    private static PointF[] ComputeBezierSegment(PointF[] points, int index, float tension) {
        PointF[] array = new PointF[4];
        int num = index - 1;
        if (num < 0) {
            num = 0;
        }
        int num2;
        int num3;
        int num4 = num2 = index;
        num2 = index + 1;
        num3 = index + 2;
        if (num3 > points.Length - 1) {
            num3 = num2;
        }
        PointF start = points[num4];
        PointF pointF = points[num2];
        PointF[] array2 = new PointF[]
        {
                new PointF(tension * (float)(points[num2].X - points[num].X), tension * (float)(points[num2].Y - points[num].Y)),
                new PointF(tension * (float)(points[num3].X - points[num4].X), tension * (float)(points[num3].Y - points[num4].Y))
        };
        // Equals start + tangent / 3; the next line likewise gives end - tangent / 3.
        PointF pointF2 = new PointF((float)(array2[0].X + 3f * ((float)start.X)) / 3f, (float)(array2[0].Y + 3f * ((float)start.Y)) / 3f);
        PointF pointF3 = new PointF((float)(3f * ((float)pointF.X) - array2[1].X) / 3f, (float)(3f * ((float)pointF.Y) - array2[1].Y) / 3f);
        array[0] = start;
        array[1] = pointF2;
        array[2] = pointF3;
        array[3] = pointF;
        return array;
    }

    /// <summary>
    /// Builds one Bezier segment per neighbouring pair: n - 1 segments when open and n when closed.
    /// That gives 3 * segments + 1 points, because each segment's end point is also the next
    /// segment's start and is written twice with the same value. Three open points give 7 points;
    /// three closed points give 10.
    /// </summary>
    internal static PointF[] CreateSmoothCurvePath(PointF[] points, bool closed, float tension) {
        int num = points.Length - 1;
        if (closed) {
            num++;
        }
        PointF[] array = new PointF[num * 3 + 1];
        PointF[] array2;
        // A closed curve's points are padded as [last, p0 .. pn-1, p0, p1], so every segment,
        // including the one from the last point back to p0, has real neighbours on both sides;
        // segment j then starts at padded index j + 1.
        if (closed) {
            array2 = new PointF[points.Length + 3];
            points.CopyTo(array2, 1);
            ref PointF reference = ref array2[0];
            reference = points[points.Length - 1];
            ref PointF reference2 = ref array2[points.Length + 1];
            reference2 = array2[1];
            ref PointF reference3 = ref array2[points.Length + 2];
            reference3 = array2[2];
        } else {
            // Open curves use the input directly and rely on the index clamping in
            // ComputeBezierSegment at both ends.
            array2 = points;
        }
        for (int j = 0; j < num; j++) {
            int num2 = (!closed) ? j : (j + 1);
            PointF[] array3 = ComputeBezierSegment(array2, num2, tension);
            ref PointF reference4 = ref array[j * 3];
            reference4 = array3[0];
            ref PointF reference5 = ref array[j * 3 + 1];
            reference5 = array3[1];
            ref PointF reference6 = ref array[j * 3 + 2];
            reference6 = array3[2];
            ref PointF reference7 = ref array[j * 3 + 3];
            reference7 = array3[3];
        }
        return array;
    }

    /// <summary>
    /// Splits points into runs by their types entry and sends each run to AppendSegment. Start
    /// opens a new run. A change between two non-Start types closes the current run and starts the
    /// next one with the previous point, so adjacent runs share an end point. The last point
    /// flushes the final run. For types Start, Line, Line, Bezier, Bezier the path gets the line
    /// run [p0,p1,p2] and then the Bezier run [p2,p3,p4]. types must be at least as long as points.
    /// </summary>
    internal static ShapeGeometry CreatePathFromSegmentTypes(PointF[] points, PathSegmentFlags2[] types, bool closed) {
        ShapeGeometry geometry = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        geometry.Add2(path);
        // The closed state is set on the path before any segment is appended.
        path.Closed(closed);
        // Stays null until a Start or a type change creates it; points met while it is null are
        // not collected.
        ArrayList arrayList = null;
        PathSegmentFlags2 previous = PathSegmentFlags2.Start;
        for (int j = 0; j < points.Length; j++) {
            if (types[j] == PathSegmentFlags2.Start) {
                if (previous != PathSegmentFlags2.Start) {
                    ShapeGeometryFactory.AppendSegment(path, arrayList, previous);
                    previous = PathSegmentFlags2.Start;
                }
                arrayList = new ArrayList();
            }
            if (previous != PathSegmentFlags2.Start && previous != types[j]) {
                ShapeGeometryFactory.AppendSegment(path, arrayList, previous);
                arrayList = new ArrayList();
                if (j > 0) {
                    arrayList.Add(points[j - 1]);
                }
            }
            if (arrayList != null) {
                arrayList.Add(points[j]);
            }
            previous = types[j];
            if (j == points.Length - 1) {
                ShapeGeometryFactory.AppendSegment(path, arrayList, previous);
            }
        }
        return geometry;
    }

    /// <summary>
    /// Only Line and Bezier runs are appended; a null list or any other type, such as a run ending
    /// in a lone Start, adds nothing.
    /// </summary>
    private static void AppendSegment(GeometryPath path, ArrayList points, PathSegmentFlags2 type) {
        if (points != null) {
            PathSegmentFlags2 segmentType = type;
            if (segmentType != PathSegmentFlags2.Line) {
                if (segmentType == PathSegmentFlags2.Bezier) {
                    path.AppendBeziers((PointF[])points.ToArray(typeof(PointF)));
                }
            } else {
                path.AppendPoints((PointF[])points.ToArray(typeof(PointF)));
            }
        }
    }

}
