/*
 * Holds one parent coordinate and exposes it as the only entry of table A, cast to INameProvider
 * on each call, while table B is always empty.
 */
#nullable disable

internal sealed class PageElementProvider : IGlyphTables
{
    private Coordinate2 parent;

    internal Coordinate2 GetParent()
    {
        return this.parent;
    }

    internal void SetParent(Coordinate2 value)
    {
        this.parent = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580719115), (INameProvider) this.parent)
        };
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
