/// <summary>
/// Holds a single boolean that callers read and set directly. GetName picks one of two decoded
/// strings by its value, GetTablesA returns that name as its one property entry, and GetTablesB
/// returns an empty array.
/// </summary>
internal sealed class BooleanFlag2 : IGlyphTables, INameProvider
{
    private bool value;

    internal BooleanFlag2(int value)
    {
        // Only 1 counts as true; 0, 2 or -1 all give false.
        this.value = value == 1;
    }

    internal BooleanFlag2(bool value)
    {
        this.value = value;
    }

    internal bool GetFlag()
    {
        return value;
    }

    internal void SetFlag(bool value)
    {
        this.value = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[1]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580719538), GetName())
        };
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }

    public string GetName()
    {
        if (value)
        {
            return StringDecoder2.GetString(1580672082);
        }
        return StringDecoder2.GetString(1580672088);
    }
}
