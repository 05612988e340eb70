/// <summary>
/// Immutable set of four integer sides, fixed at construction and exposed through the IDimensions2
/// getters. The constructor takes them in the order left, top, right, bottom.
/// </summary>
internal sealed class Margins2 : IDimensions2
{
    private readonly int _left;
    private readonly int _top;
    private readonly int _right;
    private readonly int _bottom;

    public Margins2(int left, int top, int right, int bottom)
    {
        _left = left;
        _top = top;
        _right = right;
        _bottom = bottom;
    }

    public int GetLeft()
    {
        return _left;
    }

    public int GetTop()
    {
        return _top;
    }

    public int GetRight()
    {
        return _right;
    }

    public int GetBottom()
    {
        return _bottom;
    }
}
