/// <summary>
/// Stores a rectangle as four public, mutable float fields set by the constructor. Two boxes
/// compare equal only when DictionaryHelper.cdsb returns true for each of X, Y, Width and Height,
/// each widened to double, and != returns the negation of that result.
/// </summary>
internal sealed class Box : exs
{
    public float X;

    public float Y;

    public float Width;

    public float Height;

    public Box(float x, float y, float width, float height)
    {
        this.X = x;
        this.Y = y;
        this.Width = width;
        this.Height = height;
    }

    public static bool operator ==(Box left, Box right)
    {
        if (DictionaryHelper.cdsb((double)left.X, (double)right.X) && DictionaryHelper.cdsb((double)left.Y, (double)right.Y) && DictionaryHelper.cdsb((double)left.Width, (double)right.Width) && DictionaryHelper.cdsb((double)left.Height, (double)right.Height))
        {
            return true;
        }

        return false;
    }

    public static bool operator !=(Box left, Box right)
    {
        return !(left == right);
    }
}
