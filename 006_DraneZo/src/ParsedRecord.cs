/// <summary>
/// Holds a label and a major and a minor number, all set only in the constructor. ToString joins
/// major, a separator string, minor and a trailing string, and leaves out the label. For example,
/// major 2 and minor 5 give "2", then the separator, then "5", then the suffix.
/// </summary>
internal sealed class ParsedRecord : IContentWriter2
{
    internal ParsedRecord(string label, int major, int minor)
    {
        this.label = label;
        this.major = major;
        this.minor = minor;
    }

    public override string ToString()
    {
        return string.Concat(new string[]
        {
            this.major.ToString(),
            StringTable5.Lookup(-844756260),
            this.minor.ToString(),
            StringTable5.Lookup(-845037392)
        });
    }

    public string GetLabel()
    {
        return this.label;
    }

    public int GetMajor()
    {
        return this.major;
    }

    public int GetMinor()
    {
        return this.minor;
    }

    private string label;

    private int major;

    private int minor;
}
