/// <summary>
/// Holds enabled and locked flags with getters and setters. The one-argument constructor leaves
/// locked false, and the two-argument one chains to it before setting locked.
/// </summary>
internal sealed class FontOptionsTrue : FontBase
{
    private bool enabled;
    private bool locked;

    public FontOptionsTrue(bool enabled)
    {
        this.enabled = enabled;
    }

    public FontOptionsTrue(bool enabled, bool locked) : this(enabled)
    {
        this.locked = locked;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool value)
    {
        enabled = value;
    }

    public bool IsLocked()
    {
        return locked;
    }

    public void SetLocked(bool value)
    {
        locked = value;
    }
}
