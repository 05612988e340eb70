/*
 * Line segment from a start point to an end point with an optional pen, exposed through paired
 * getter and setter methods. Accept with a ShapeVisitor calls its psc, and Accept with a
 * TextWriter writes two fixed lines and no coordinates.
 */
using System.Drawing;

internal sealed class LineShape2 : IDrawable2
{
    private PointF startPoint;
    private PointF endPoint;
    private StrokePen style;

    /// <summary>
    /// Builds the points through the PointF constructor, then sets the pen.
    /// </summary>
    public LineShape2(float x1, float y1, float x2, float y2, StrokePen pen)
        : this(new PointF(x1, y1), new PointF(x2, y2))
    {
        this.style = pen;
    }
    /// <summary>
    /// Leaves style null; only the coordinate constructor sets a pen.
    /// </summary>
    public LineShape2(PointF start, PointF end)
    {
        this.startPoint = start;
        this.endPoint = end;
    }

    internal PointF StartPoint()
    {
        return this.startPoint;
    }
    internal void StartPoint(PointF value)
    {
        this.startPoint = value;
    }
    internal PointF EndPoint()
    {
        return this.endPoint;
    }
    internal void EndPoint(PointF value)
    {
        this.endPoint = value;
    }
    internal StrokePen Style()
    {
        return this.style;
    }
    internal void Style(StrokePen value)
    {
        this.style = value;
    }
    public override void Accept(ShapeVisitor visitor)
    {
        visitor.psc(this);
    }
    public override void Accept(System.IO.TextWriter writer)
    {
        writer.WriteLine(StringTable.xjd(-301239998));
        writer.WriteLine(StringTable.xjd(-301238606));
    }
}
