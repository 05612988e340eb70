/// <summary>
/// Value type holding three x, y pairs as doubles.
/// </summary>
internal struct PointSix
{
    public double x1;
    public double y1;
    public double x2;
    public double y2;
    public double x3;
    public double y3;
}
