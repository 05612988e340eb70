/// <summary>
/// Holds a rectangle given by four edge coordinates plus enabled and visible flags, all fixed by
/// the constructor and exposed through getters; selection is the only state that can change after
/// construction.
/// </summary>
internal sealed class FrameBounds
{
    private readonly int left;
    private readonly int top;
    private readonly int right;
    private readonly int bottom;
    private readonly bool enabled;
    private readonly bool visible;
    /// <summary>
    /// Not set by the constructor, so it starts false and changes only through SetSelected.
    /// </summary>
    private bool selected;

    internal FrameBounds(int left, int top, int right, int bottom, bool enabled, bool visible)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.enabled = enabled;
        this.visible = visible;
    }

    public int GetLeft()
    {
        return this.left;
    }

    public int GetTop()
    {
        return this.top;
    }

    public int GetRight()
    {
        return this.right;
    }

    public int GetBottom()
    {
        return this.bottom;
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public bool GetVisible()
    {
        return this.visible;
    }

    public bool GetSelected()
    {
        return this.selected;
    }

    public void SetSelected(bool v)
    {
        this.selected = v;
    }
}
