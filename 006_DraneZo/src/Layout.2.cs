/// <summary>
/// Holds a layout's width, height, visibility, enabled flag and a Flags2 state, each read and
/// written through plain accessors, with only a getter for the state. A new layout starts with zero
/// width and height, hidden and enabled.
/// </summary>
internal sealed class Layout {
    private int width;
    private int height;
    private bool visible = default(bool);
    private bool enabled = true;
    private Flags2 state = new Flags2();

    public Layout()
    {
    }

    public int GetWidth()
    {
        return width;
    }

    public void SetWidth(int value)
    {
        width = value;
    }

    public int GetHeight()
    {
        return height;
    }

    public void SetHeight(int value)
    {
        height = value;
    }

    public bool GetVisible()
    {
        return visible;
    }

    public void SetVisible(bool value)
    {
        visible = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public Flags2 GetState()
    {
        return state;
    }
}
