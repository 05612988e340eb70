/// <summary>
/// Holds an index, a name, a prefix and a suffix. The default constructor leaves resolvedIndex at 0
/// while index is 10; the four-argument constructor copies index into resolvedIndex.
/// </summary>
internal sealed class StyleOptions2
{
    public int resolvedIndex;
    public int index = 10;
    public string name = StringTable5.Lookup(-844734844);
    public string prefix = StringTable5.Lookup(-844731510);
    public string suffix = StringTable5.Lookup(-844731510);

    public StyleOptions2()
    {
    }

    public StyleOptions2(int index, string name, string prefix, string suffix)
    {
        this.index = index;
        this.name = name;
        this.prefix = prefix;
        this.suffix = suffix;
        resolvedIndex = this.index;
    }
}
