/// <summary>
/// Integer X and Y in a class, so assignment shares one instance instead of copying it.
/// </summary>
internal sealed class Point2
{
    public int X;

    public int Y;
}
