/// <summary>
/// QuadTo just moves the current point to the end point (c, d).
/// </summary>
internal sealed class BoundsSetter : FlatteningPathBuilder
{
    public override void QuadTo(double a, double b, double c, double d)
    {
        this.CurrentX = c;
        this.CurrentY = d;
    }
}
