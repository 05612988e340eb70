/*
 * Holds a straight segment's start and end points and passes the fixed pair 3, 5 to its base
 * constructor.
 */
using System.Drawing;

internal sealed class LineSegment4 : Pair6
{
    private PointF start;
    private PointF end;

    public LineSegment4(PointF start, PointF end) : base(3, 5)
    {
        this.start = start;
        this.end = end;
    }

    public PointF Start()
    {
        return start;
    }

    public PointF End()
    {
        return end;
    }
}
