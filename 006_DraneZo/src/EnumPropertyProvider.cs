/// <summary>
/// Provides a single property holding the name of a value kind.
/// </summary>
internal sealed partial class EnumPropertyProvider : IGlyphTables
{
    /// <summary>
    /// Held by value; GetTablesA reads it on each call, so a later SetKind changes what the next
    /// call reports.
    /// </summary>
    private ValueKind kind;

    internal EnumPropertyProvider(ValueKind kind)
    {
        this.kind = kind;
    }

    internal ValueKind GetKind()
    {
        return this.kind;
    }

    internal void SetKind(ValueKind kind)
    {
        this.kind = kind;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580719538), itg.ToKindName(this.kind))
        };
    }

    /// <summary>
    /// Always returns a new empty array, so this provider contributes no config nodes.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
