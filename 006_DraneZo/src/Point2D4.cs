/// <summary>
/// Immutable pair of double coordinates, fixed by the constructor.
/// </summary>
internal struct Point2D4
{
    internal readonly double X;
    internal readonly double Y;

    internal Point2D4(double x, double y)
    {
        X = x;
        Y = y;
    }
}
