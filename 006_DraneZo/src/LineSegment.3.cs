using System.Drawing;

internal sealed class LineSegment : GeometryBase2
{
    private PointF start;
    private PointF end;

    /// <summary>
    /// Points are stored as given, with no check that start and end differ.
    /// </summary>
    public LineSegment(PointF start, PointF end) : base(1, 17)
    {
        this.start = start;
        this.end = end;
    }

    public PointF GetStart()
    {
        return start;
    }

    public PointF GetEnd()
    {
        return end;
    }
}
