/// <summary>
/// Three independent flags, all false by default.
/// </summary>
internal sealed class PaintFlags : IToggleState
{
    private bool filled;
    private bool stroked;
    private bool clipped;

    public bool GetFilled()
    {
        return filled;
    }

    public void SetFilled(bool value)
    {
        filled = value;
    }

    public bool GetStroked()
    {
        return stroked;
    }

    public void SetStroked(bool value)
    {
        stroked = value;
    }

    public bool GetClipped()
    {
        return clipped;
    }

    public void SetClipped(bool value)
    {
        clipped = value;
    }
}
