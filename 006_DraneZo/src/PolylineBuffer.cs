/*
 * Gathers MoveTo and LineTo points into a list. Each polyline goes to the subclass's
 * FlushPath(List) when a new MoveTo starts or ClosePath ends it. Every call is also forwarded to
 * the base flattener.
 */
using System.Collections.Generic;
using System.Drawing;

internal abstract class PolylineBuffer : CurveFlattener
{
    private List<PointF> points;

    protected internal bool IsClosed;

    protected internal bool Filled;

    protected internal abstract void FlushPath(List<PointF> polyline);

    public PolylineBuffer(bool filled)
    {
        IsClosed = false;
        Filled = filled;
    }

    public override void MoveTo(double x, double y)
    {
        FlushPath();
        points = new List<PointF>();
        points.Add(new PointF((float)x, (float)y));
        base.MoveTo(x, y);
    }

    public override void LineTo(double x, double y)
    {
        // Needs a preceding MoveTo, since the list is null before one and after each flush.
        points.Add(new PointF((float)x, (float)y));
        base.LineTo(x, y);
    }

    public override void ClosePath()
    {
        // Set before flushing so the subclass sees the path as closed; FlushPath then resets it.
        IsClosed = true;
        FlushPath();
        base.ClosePath();
    }

    public virtual void FlushPath()
    {
        if (points != null)
        {
            FlushPath(points);
        }
        IsClosed = false;
        points = null;
    }
}
