/// <summary>
/// Holds a major and a minor version number, set once by the constructor and read through getters.
/// </summary>
internal sealed class VersionPair : NameBase3
{
    private int major;
    private int minor;
    public VersionPair(int first, int after) : base(1, 18)
    {
        major = first;
        minor = after;
    }

    public int GetMinor()
    {
        return minor;
    }

    public int GetMajor()
    {
        return major;
    }
}
