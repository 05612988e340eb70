/*
 * Turns a list of PathPoint outline points into closed figures of line and three-point curve
 * segments, negating each Y coordinate. BuildPath walks the points once: on-curve flags choose
 * between lines and curves, and contour-end flags close the current figure and begin the next.
 * ReplaceStart keeps start on the first point of the current contour, so each contour closes back
 * to it. Each finished figure goes through FlushFigure into one result, and BuildPath returns null
 * when the last flush set no marker.
 */
using System;
using System.Drawing;

internal sealed class PathBuilder
{
    private PathPoint start;

    private readonly PointList points;

    internal PathBuilder(int size)
    {
        // The list gets 1024 divided by size as a float, so a size of 0 gives infinity rather than
        // an exception.
        this.points = new PointList(1024f / size);
    }

    internal PointList GetSegments()
    {
        PathBuilder builder = this;
        return builder.points;
    }

    public LineSegment BuildPath()
    {
        LineSegment result = new LineSegment();
        PathGeometry figure = new PathGeometry();
        if (this.points.Count() > 0)
        {
            this.start = this.points[0];
            this.start.SetStart(true);
        }
        PathPoint previous = this.start;
        if (this.start != null)
        {
            figure.Add(new LineSegment2(new float[] { this.start.X(), -this.start.Y() }));
        }
        // The loop runs to Count inclusive. At i equal to Count, or right after a contour end,
        // ReplaceStart hands back the saved start point so the contour closes on it. When
        // points[i] is not null, that point is recorded as the new start.
        for (int i = 1; i <= this.points.Count(); i++)
        {
            PathPoint point = (i >= this.points.Count() || previous.IsContourEnd()) ? this.ReplaceStart(this.points[i]) : this.points[i];
            if (point.IsOnCurve() || point.IsStart())
            {
                figure.Add(new LineSegment2(new float[] { point.X(), -point.Y() }));
            }
            else
            {
                PathPoint next = (i + 1 >= this.points.Count() || point.IsContourEnd()) ? this.ReplaceStart(this.points[i + 1]) : this.points[i + 1];
                // A single control point between two on-curve points becomes one curve. The next
                // point is consumed, so i is advanced past it.
                if (next.IsOnCurve())
                {
                    figure.Add(new CurveSegment(new PointF(previous.X(), -previous.Y()), new PointF(point.X(), -point.Y()), new PointF(next.X(), -next.Y())));
                    previous = point;
                    point = next;
                    i++;
                }
                else
                {
                    // Two off-curve points in a row get an implied on-curve midpoint. For example,
                    // a control point at (10,0) followed by (20,4) gives offsets (5,2) and a
                    // midpoint at (15,2), which ends this curve and begins the next.
                    int dx = MathUtil.RoundToInt((next.X() - point.X()) / 2f);
                    int dy = MathUtil.RoundToInt((next.Y() - point.Y()) / 2f);
                    PathPoint middle = new PathPoint(dx, dy, point.X() + dx, point.Y() + dy, true, false);
                    figure.Add(new CurveSegment(new PointF(previous.X(), -previous.Y()), new PointF(point.X(), -point.Y()), new PointF(middle.X(), -middle.Y())));
                    previous = point;
                    point = middle;
                }
            }
            // When the previous point ends a contour, the figure is flushed and a fresh one is
            // started.
            if (previous.IsContourEnd())
            {
                figure = FlushFigure(figure, result);
                if (i < this.points.Count())
                {
                    point = this.points[i];
                }
            }
            previous = point;
        }
        if (this.start != null)
        {
            figure.Add(new LineSegment2(new float[] { this.start.X(), -this.start.Y() }));
        }
        FlushFigure(figure, result);
        // Only the marker from the last flush is checked: it is null when the final figure had no
        // segments, and null is then returned. The marker is cleared in either case.
        bool isEmpty = result.GetMarker() == null;
        result.SetMarker(null);
        if (!isEmpty)
        {
            return result;
        }
        return null;
    }

    private static PathGeometry FlushFigure(PathGeometry figure, LineSegment result)
    {
        // Every figure, even an empty one, is marked closed and added to the result.
        figure.SetClosed(true);
        result.SetMarker(figure.Count() > 0 ? StringTable3.GetString(561402115) : null);
        result.Add(figure);
        return new PathGeometry();
    }

    private PathPoint ReplaceStart(PathPoint point)
    {
        PathPoint previousStart = this.start;
        if (point != null)
        {
            this.start = point;
            this.start.SetStart(true);
        }
        return previousStart;
    }
}
