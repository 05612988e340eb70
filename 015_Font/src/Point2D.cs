/// <summary>
/// Pair of double coordinates, fixed at construction and read through X() and Y(); no member
/// changes them afterwards.
/// </summary>
internal sealed class Point2D : PointBase
{
    private double x;
    private double y;

    public Point2D(double x, double y)
    {
        this.x = x;
        this.y = y;
    }

    public double X()
    {
        return x;
    }

    public double Y()
    {
        return y;
    }
}
