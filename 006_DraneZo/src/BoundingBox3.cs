/// <summary>
/// Holds a rectangle's minimum and maximum X and Y as doubles, set only by the constructor, and
/// passes the fixed pair (5, 16) to its Pair6 base.
/// </summary>
internal sealed class BoundingBox3 : Pair6
{
    private double minX;
    private double minY;
    private double maxX;
    private double maxY;
    public BoundingBox3(double minX, double minY, double maxX, double maxY) : base(5, 16)
    {
        this.minX = minX;
        this.minY = minY;
        this.maxX = maxX;
        this.maxY = maxY;
    }
    public double GetMinX()
    {
        return this.minX;
    }
    public double GetMinY()
    {
        return this.minY;
    }
    public double GetMaxX()
    {
        return this.maxX;
    }
    public double GetMaxY()
    {
        return this.maxY;
    }
}
