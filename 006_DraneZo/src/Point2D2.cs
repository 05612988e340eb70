/// <summary>
/// Mutable 2D point with an optional NodeList3 anchor. Translate adds offsets, and Transform lets
/// the matrix write its results straight back into x and y through out parameters. Copy and Clone
/// both build a new point from x and y alone, so the copy has no anchor.
/// </summary>
internal sealed class Point2D2 :ICloneableVector, System.ICloneable
{
    private double x;
    private double y;
    private NodeList3 anchor;

    internal Point2D2(double x, double y)
    {
        this.x = x;
        this.y = y;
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

    internal NodeList3 GetAnchor()
    {
        return anchor;
    }

    internal void SetAnchor(NodeList3 value)
    {
        anchor = value;
    }

    public ICloneableVector Copy()
    {
        return new Point2D2(x, y);
    }

    public void Translate(double dx, double dy)
    {
        x += dx;
        y += dy;
    }

    public void Transform(AffineMatrix6 matrix)
    {
        matrix.Transform(x, y, out x, out y);
    }

    public object Clone()
    {
        return new Point2D2(x, y);
    }
}
