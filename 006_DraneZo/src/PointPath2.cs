/*
 * Point sequence read from a stream. Read requests a fresh point reader and one point at a time
 * until the reader reports its end, then wraps the collected array.
 */
using System.Drawing;

internal sealed class PointPath2 : Pair6
{
    private PointF[] points;

    public PointPath2(PointF[] locations)
        : base(4, 7)
    {
        this.points = locations;
    }

    public PointF[] GetPoints()
    {
        return this.points;
    }

    public static PointPath2 Read(ReaderStream reader)
    {
        var points = new System.Collections.Generic.List<PointF>();
        while (!reader.IsAtEnd())
        {
            points.Add(reader.CreatePointReader().ReadPoint());
        }
        return new PointPath2(points.ToArray());
    }
}
