/// <summary>
/// Mutable integer X/Y pair whose == and != compare coordinates, not references.
/// </summary>
internal sealed class IntPoint : AlignmentBase
{
    public int X;

    public int Y;

    public IntPoint(int  x, int  y)
    {
        X = x;
        Y = y;
    }

    public static bool operator ==(IntPoint  left, IntPoint  right)
    {
        return left.X == right.X && left.Y == right.Y;
    }

    public static bool operator !=(IntPoint  left, IntPoint  right)
    {
        return !(left == right);
    }
}
