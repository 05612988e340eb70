/// <summary>
/// Holds two independent boolean flags, primary and secondary. The one-argument constructor sets
/// only primary and leaves secondary false; the setters can change either flag later.
/// </summary>
internal sealed class FlagPair : FontLoadOptions
{
    private bool primary;

    private bool secondary;

    public FlagPair(bool isAsian)
    {
        primary = isAsian;
    }

    public FlagPair(bool isAsian, bool isFixedPitch)
        : this(isAsian)
    {
        secondary = isFixedPitch;
    }

    public bool GetPrimary()
    {
        return primary;
    }

    public void SetPrimary(bool value)
    {
        primary = value;
    }

    public bool GetSecondary()
    {
        return secondary;
    }

    public void SetSecondary(bool value)
    {
        secondary = value;
    }
}
