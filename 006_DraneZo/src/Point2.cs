/// <summary>
/// Point with public X and Y doubles; == and != compare both coordinates with
/// CommonHelpers.IsWithinEpsilon instead of exact equality.
/// </summary>
internal sealed class Point2 : AlignmentBase
{
    public double X;

    public double Y;

    public Point2(double x, double y)
    {
        X = x;
        Y = y;
    }

    public static bool operator ==(Point2 a, Point2 b)
    {
        return CommonHelpers.IsWithinEpsilon(a.X, b.X) && CommonHelpers.IsWithinEpsilon(a.Y, b.Y);
    }

    public static bool operator !=(Point2 a, Point2 b)
    {
        return !(a == b);
    }
}
