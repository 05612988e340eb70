/// <summary>
/// Reads a three-part version from a range reference, taking major, minor and build from its
/// source, start index and end index, and formats them as text.
/// </summary>
internal sealed class VersionNumber 
{
    private readonly RangeReference4 range;

    public VersionNumber(RangeReference4 range) 
    {
        this.range = range;
    }

    public int Major() 
    {
        return ToInt(range.GetSource());
    }

    public int Minor() 
    {
        return ToInt(range.GetStartIndex());
    }

    public int Build() 
    {
        return ToInt(range.GetEndIndex());
    }

    public override string ToString() 
    {
        // Major uses default formatting, while Minor and Build share one format string from the
        // string table.
        return this.Major().ToString() + StringTable.GetString(-301356944) + Minor().ToString(StringTable.GetString(-301416405)) + Build().ToString(StringTable.GetString(-301416405));
    }

    private static int ToInt(Asn1Integer value) 
    {
        if (value != null)
            return value.GetIntValue();
        // A missing part counts as 0.
        return 0;
    }
}
