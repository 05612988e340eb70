/// <summary>
/// A mutable 2D point. Translate adds offsets to x and y, and Transform replaces both through
/// gqvg's out parameters. Copy and Clone return a new point with the same coordinates but no
/// attachment, so a TypedItemList set through SetAttachment stays with the original only.
/// </summary>
internal sealed class Point2D3 : IAffineTransform, System.ICloneable
{
    private double x;

    private double y;

    private TypedItemList attachment;

    internal Point2D3(double p_x, double p_y)
    {
        x = p_x;
        y = p_y;
    }

    public double GetX()
    {
        return x;
    }

    internal void SetX(double value)
    {
        x = value;
    }

    public double GetY()
    {
        return y;
    }

    internal void SetY(double value)
    {
        y = value;
    }

    internal TypedItemList GetAttachment()
    {
        return attachment;
    }

    internal void SetAttachment(TypedItemList value)
    {
        attachment = value;
    }

    public IAffineTransform Copy()
    {
        return new Point2D3(x, y);
    }

    public void Translate(double t1, double t2)
    {
        x += t1;
        y += t2;
    }

    public void Transform(EmitContext2 upMatrix)
    {
        upMatrix.gqvg(x, y, out x, out y);
    }

    public object Clone()
    {
        return new Point2D3(x, y);
    }
}
