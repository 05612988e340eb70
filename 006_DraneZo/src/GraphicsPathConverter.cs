/*
 * Rebuilds a GDI+ GraphicsPath as a GraphicsPath2 by walking its point types in order. Each start
 * point opens a ClosedPath figure. Line and Bezier points collect in separate buffers, and a
 * buffer is written into the current figure when the segment kind changes, a new figure starts, a
 * close flag appears or the walk ends. The fields hold the pen position, the open figure and both
 * buffers across these helpers. ConvertPath has to run first because it creates the buffers the
 * helpers use.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class GraphicsPathConverter
{
    private PointF lastPoint = Point.Empty;
    private GraphicsPath2 path;

    private ClosedPath figure;
    private List<PointF> linePoints;
    private List<PointF> bezierPoints;

    public GraphicsPathConverter() { }

    internal GraphicsPath2 ConvertPath(GraphicsPath graphicsPath)
    {
        PathData d = graphicsPath.PathData;

        // An empty path yields null, and no GraphicsPath2 is created.
        if (d.Points.Length == 0)
            return null;

        linePoints = new List<PointF>();
        bezierPoints = new List<PointF>();
        path = new GraphicsPath2();

        path.SetFillRule(graphicsPath.FillMode);

        for (int i = 0; i < d.Points.Length; i++)
        {
            byte type = graphicsPath.PathTypes[i];
            switch (type)
            {
                case (byte)PathPointType.Start:
                    // Pending segments go into the old figure before the new one replaces it.
                    FlushLines(false);
                    FlushBeziers(false);
                    lastPoint = d.Points[i];
                    path.AddChild(figure = new ClosedPath());

                    break;

                case (byte)PathPointType.Line:
                case (byte)((byte)PathPointType.Line | (byte)PathPointType.CloseSubpath):

                    AddLinePoint(d.Points[i]);
                    if (graphicsPath.PathTypes[i] == ((byte)PathPointType.Line | (byte)PathPointType.CloseSubpath))
                        FlushLines(true);

                    break;

                case (byte)PathPointType.Bezier:
                case (byte)((byte)PathPointType.Bezier | (byte)PathPointType.CloseSubpath):

                    AddBezierPoint(d.Points[i]);
                    if (graphicsPath.PathTypes[i] == ((byte)PathPointType.Bezier | (byte)PathPointType.CloseSubpath))
                        FlushBeziers(true);

                    break;

                // Type values that match no case, such as ones with the marker or dash bits set,
                // skip their point.
                case 2: // ignore it;
                    break;
            }
        }

        FlushLines(false);
        FlushBeziers(false);

        // A figure that got only its start point receives that point alone, so it is not left
        // without children.
        if (figure != null && figure.GetChildCount() == 0)
            figure.AddPointArray(new[] { lastPoint });

        return path;
    }

    private void AddLinePoint(PointF newPoint)
    {
        if (bezierPoints.Count > 0)
            FlushBeziers(false);

        // A new run starts at the current pen position so it joins the previous segment: pen (0,0)
        // then a line to (5,0) stores [(0,0),(5,0)].
        if (linePoints.Count == 0)
            linePoints.Add(lastPoint);

        linePoints.Add(newPoint);
        lastPoint = newPoint;
    }

    private void FlushLines(bool isLast)
    {
        if (linePoints.Count > 0)
        {
            figure.AddPointArray(linePoints.ToArray());
            linePoints.Clear();
        }

        // The open/closed state is set even when no points were pending.
        if (figure != null)
            figure.SetClosed(isLast);

        // Dropping a closed figure stops a later flush from marking it open again with
        // SetClosed(false).
        if (isLast)
            figure = null;
    }

    private void AddBezierPoint(PointF newPoint)
    {
        if (linePoints.Count > 0)
            FlushLines(false);

        // A Bezier run also starts at the pen position, so each three added points after it form
        // one cubic curve.
        if (bezierPoints.Count == 0)
            bezierPoints.Add(lastPoint);

        bezierPoints.Add(newPoint);
        lastPoint = newPoint;
    }

    private void FlushBeziers(bool isLast)
    {
        if (bezierPoints.Count > 0)
        {
            figure.AddBeziers(bezierPoints.ToArray());
            bezierPoints.Clear();
        }

        if (figure != null)
            figure.SetClosed(isLast);

        if (isLast)
            figure = null;
    }
}
