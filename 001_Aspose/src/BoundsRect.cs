/// <summary>
/// Holds four mutable integer edges, left, top, right and bottom, each read by a parameterless
/// method and replaced by a same-named one-argument overload. The constructor takes them in that
/// order, and nothing checks that left is at most right or that top is at most bottom.
/// </summary>
internal sealed class BoundsRect
{
    private int left;

    private int top;

    private int right;

    private int bottom;

    public BoundsRect(int left, int top, int right, int bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
    }

    public int Left()
    {
        return this.left;
    }

    public void Left(int value)
    {
        this.left = value;
    }

    public int Top()
    {
        return this.top;
    }

    public void Top(int value)
    {
        this.top = value;
    }

    public int Right()
    {
        return this.right;
    }

    public void Right(int value)
    {
        this.right = value;
    }

    public int Bottom()
    {
        return this.bottom;
    }

    public void Bottom(int value)
    {
        this.bottom = value;
    }
}
