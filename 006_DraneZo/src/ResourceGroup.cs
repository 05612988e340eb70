/// <summary>
/// Groups a primary and a secondary CounterHolder with a list of ReferenceSet items. GetTablesA
/// exposes only secondary, cast to INameProvider, as its single property entry. GetTablesB emits
/// primary first and then one node per item in list order, casting each to IGlyphTables. GetItems
/// returns the live list, so items added through it appear in the next GetTablesB result.
/// </summary>
internal sealed class ResourceGroup : IGlyphTables
{
    private CounterHolder primary;

    private CounterHolder secondary;

    private System.Collections.Generic.List<ReferenceSet> items = new System.Collections.Generic.List<ReferenceSet>();

    internal CounterHolder GetPrimary()
    {
        return primary;
    }

    internal void SetPrimary(CounterHolder value)
    {
        primary = value;
    }

    internal System.Collections.Generic.List<ReferenceSet> GetItems()
    {
        return items;
    }

    internal CounterHolder GetSecondary()
    {
        return secondary;
    }

    internal void SetSecondary(CounterHolder value)
    {
        secondary = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        entries[0] = new PropertyEntry2(StringDecoder2.GetString(1580719097), (INameProvider)secondary);
        return entries;
    }

    public ConfigNode2[] GetTablesB()
    {
        System.Collections.Generic.List<ConfigNode2> nodes = new System.Collections.Generic.List<ConfigNode2>();
        nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580672471), (IGlyphTables)primary));
        foreach (ReferenceSet item in items)
        {
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580716366), (IGlyphTables)item));
        }

        return nodes.ToArray();
    }
}
