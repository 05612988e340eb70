/// <summary>
/// Summary description for BezierCurve.
/// </summary>
internal sealed class BezierSegment2 : IDrawable2
{
    private BezierSegment segment;
    /// <summary>
    /// Creates the instance.
    /// </summary>
    public BezierSegment2()
    {
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    public BezierSegment2(BezierSegment descriptor)
    {
        this.segment = descriptor;
    }

    /// <summary>
    /// Creates the instance.
    /// </summary>
    public BezierSegment2(System.Drawing.PointF p0, System.Drawing.PointF p1, System.Drawing.PointF p2, System.Drawing.PointF p3)
    {
        this.segment = default(BezierSegment);
        this.segment.awnq(p0);
        this.segment.awnr(p1);
        this.segment.awns(p2);
        this.segment.awnt(p3);
    }

    /// <summary>
    /// Returns the bezier point descriptor.
    /// </summary>
    public BezierSegment Shape()
    {
        return this.segment;
    }

    /// <summary>
    /// Accepts a visitor.
    /// </summary>
    /// <param name="visitor"></param>
    public override void Accept(ShapeVisitor visitor)
    {
        visitor.psc(this);
    }

    /// <summary>
    /// write to string
    /// </summary>
    public override void WriteTo(System.IO.TextWriter writer)
    {
        writer.WriteLine("<BezierCurve>");
        writer.Write(this.segment.awnq().ToString() + "," + this.segment.awnr().ToString() + "," + this.segment.awns().ToString() + "," + this.segment.awnt().ToString());
        writer.WriteLine("</BezierCurve>");
    }
}
