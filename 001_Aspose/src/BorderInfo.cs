/// <summary>
/// Immutable record of four edge values and two flags, all set once by the constructor and exposed
/// through getters.
/// </summary>
internal sealed class BorderInfo
{
    private readonly int right;
    private readonly int bottom;
    private readonly int left;
    private readonly int top;
    private readonly bool hidden;
    private readonly bool locked;

    /// <summary>
    /// Parameters come in left, top, right, bottom order, which differs from the order in which the
    /// fields are declared.
    /// </summary>
    internal BorderInfo(int leftValue, int topValue, int rightValue, int bottomValue, bool isHidden, bool isLocked)
    {
        left = leftValue;
        top = topValue;
        right = rightValue;
        bottom = bottomValue;
        hidden = isHidden;
        locked = isLocked;
    }

    public int GetLeft()
    {
        return left;
    }

    public int GetTop()
    {
        return top;
    }

    public int GetRight()
    {
        return right;
    }

    public int GetBottom()
    {
        return bottom;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    public bool IsLocked()
    {
        return locked;
    }
}
