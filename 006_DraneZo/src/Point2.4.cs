/// <summary>
/// Mutable pair of integer X and Y coordinates.
/// </summary>
sealed class Point2
{
    public int X;

    public int Y;
}
