using Aspose;

internal sealed class SentinelValue : NamedItemBase
{
    public static readonly SentinelValue Primary = new SentinelValue(StringTable.Lookup(2080298039));

    public static readonly SentinelValue Secondary = new SentinelValue(StringTable.Lookup(2080298053));

    private SentinelValue(string name)
        : base(name, string.Empty)
    {
    }
}
