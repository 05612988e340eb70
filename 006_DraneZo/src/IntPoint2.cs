/// <summary>
/// Mutable integer point with public X and Y fields. The == operator compares X first and returns
/// false on a mismatch before it checks Y, and != is its negation.
/// </summary>
internal sealed class IntPoint2 : AlignmentBase
{
    public int X;

    public int Y;

    public IntPoint2(int x, int y)
    {
        X = x;
        Y = y;
    }

    public static bool operator ==(IntPoint2 left, IntPoint2 right)
    {
        if (left.X != right.X)
        {
            return false;
        }
        return left.Y == right.Y;
    }

    public static bool operator !=(IntPoint2 left, IntPoint2 right)
    {
        return !(left == right);
    }
}
