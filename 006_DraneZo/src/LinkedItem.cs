internal sealed partial class LinkedItem : IGlyphTables
{
    private string title;

    private LinkedItem.RunAlignment kind;

    private ResourceSource details;

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal LinkedItem.RunAlignment GetKind()
    {
        return kind;
    }

    internal void SetKind(LinkedItem.RunAlignment value)
    {
        kind = value;
    }

    internal ResourceSource GetDetails()
    {
        return details;
    }

    internal void SetDetails(ResourceSource value)
    {
        details = value;
    }

    /// <summary>
    /// Builds the two entries anew on each call, so a later SetTitle or SetKind shows up in the
    /// next result.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[2];
        entries[0] = new PropertyEntry2(StringDecoder2.GetString(1580717644), StringDecoder2.GetString(1580442277), title, StringDecoder2.GetString(1580718074));
        // The kind entry leaves its first argument empty and converts the enum to text with
        // ModeConverter5.ToText. The title entry above passes title as stored, which is null if
        // SetTitle was never called.
        entries[1] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580274990), ModeConverter5.ToText(kind), StringDecoder2.GetString(1580718074));
        return entries;
    }

    /// <summary>
    /// details is the only child node. The explicit cast throws InvalidCastException if a non-null
    /// details object does not implement IGlyphTables.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] nodes = new ConfigNode2[1];
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580275005), (IGlyphTables)details, StringDecoder2.GetString(1580272275));
        return nodes;
    }
}
