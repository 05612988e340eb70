/*
 * Builds a named chain of curve segments for a closed polygon taken from the graphics state, with
 * one color-stop gradient shared by all segments. Build fetches the outline and finds its bounding
 * box. It then scales the points and the anchor into the unit square of that box and creates one
 * segment per edge. The constructor calls Build, so all this work happens once; GetName only
 * reports the chain's name.
 */
using System.Drawing;

internal sealed class PolygonCursor : INamed
{
    private IGraphicsState3 graphicsState;
    private INamed colorSource;
    private INamed chain;
    private PointF[] points;
    private PointF anchor;

    public PolygonCursor(RenderContext4 graph, IColorSetting[] epilons, IGraphicsState3 mode, PointF endpoint)
    {
        this.graphicsState = mode;
        this.colorSource = new ColorStopGradient(epilons);
        this.anchor = endpoint;
        this.Build(graph);
    }
    public string GetName()
    {
        return this.chain.GetName();
    }

    private void Build(RenderContext4 graph)
    {
        PointF endP = this.anchor;

        PointF[] pathPoints = DrawingHelpers.ToPointArray(graph.GetOptions(), this.graphicsState);
        RectangleF bounds = GetBounds(pathPoints);
        // Normalize writes the scaled values back into the array it is given. With bounds X 10 and
        // width 40, a point at X 30 becomes 0.5. A zero width or height divides by zero.
        this.points = Normalize(pathPoints, bounds.X, bounds.Y, bounds.Width, bounds.Height);

        // The anchor is scaled by the same box, so it shares the points' coordinate space; it may
        // still fall outside 0 to 1.
        endP.X = (endP.X - bounds.X) / bounds.Width;
        endP.Y = (endP.Y - bounds.Y) / bounds.Height;

        INamed[] commands = this.CreateSegments(this.points, endP);
        this.chain = new PartChain(commands);
    }

    private INamed[] CreateSegments(PointF[] path, PointF endPoint)
    {
        int i;
        PointF begPoint = new PointF();
        PointF tempPoint = new PointF();
        begPoint = path[0];
        var result = new INamed[path.Length];

        // One reader over the gradient is shared by every segment.
        var s = new ForwardingReader(this.colorSource);

        // Slot i - 1 holds the edge from point i - 1 to point i, leaving the last slot for the
        // closing edge. A single-point path gets only that closing segment, and an empty path
        // throws at path[0].
        for (i = 1; i < path.Length; i++)
        {
            tempPoint = path[i];
            result[i - 1] = CreateSegment(s, begPoint, endPoint, tempPoint);
            begPoint = tempPoint;
        }

        begPoint = path[path.Length - 1];
        tempPoint = path[0];
        // The closing segment begins at the first point and targets the last one, so it runs
        // opposite to the path direction.
        result[result.Length - 1] = CreateSegment(s, tempPoint, endPoint, begPoint);
        return result;
    }
    private static RectangleF GetBounds(PointF[] path)
    {
        if (path == null || path.Length == 0)
        {
            return new RectangleF();
        }

        int i;
        // Starting at the float extremes lets the first point set all four edges. Example: (10, 5)
        // and (50, 25) give a box at (10, 5) sized 40 by 20.
        var left = float.MaxValue;
        var top = float.MaxValue;
        var right = float.MinValue;
        var bottom = float.MinValue;
        for (i = 0; i < path.Length; i++)
        {
            if (left > path[i].X)
            {
                left = path[i].X;
            }
            if (top > path[i].Y)
            {
                top = path[i].Y;
            }

            if (right < path[i].X)
            {
                right = path[i].X;
            }

            if (bottom < path[i].Y)
            {
                bottom = path[i].Y;
            }
        }
        return new RectangleF(left, top, right - left, bottom - top);
    }

    private static CurveSegment CreateSegment(INamed commandS, PointF beginPoint, PointF endPoint, PointF currPoint)
    {
        // Both the anchor and the current point are passed relative to the segment's start.
        return new CurveSegment(commandS, beginPoint, new PointF(endPoint.X - beginPoint.X, endPoint.Y - beginPoint.Y), new PointF(currPoint.X - beginPoint.X, currPoint.Y - beginPoint.Y));
    }
    private static PointF[] Normalize(PointF[] points, double left, double top, double width, double height)
    {
        for (int i = 0; i < points.Length; i++)
        {
            points[i].X = (float)((points[i].X - left) / width);
            points[i].Y = (float)((points[i].Y - top) / height);
        }
        return points;
    }
}
