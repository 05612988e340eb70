/// <summary>
/// Argument descriptor
/// </summary>
internal sealed partial class ArgumentDescriptor : IGlyphTables
{
    /// <summary>
    /// Kind of argument
    /// </summary>
    private ArgumentDescriptor.ArgumentKind argumentKind;

    /// <summary>
    /// Source of value
    /// </summary>
    private EmptyNode4 valueSource;

    internal ArgumentDescriptor.ArgumentKind GetArgumentKind()
    {
        return argumentKind;
    }

    internal void SetArgumentKind(ArgumentDescriptor.ArgumentKind value)
    {
        argumentKind = value;
    }

    internal EmptyNode4 GetValueSource()
    {
        return valueSource;
    }

    internal void SetValueSource(EmptyNode4 value)
    {
        valueSource = value;
    }

    /// <summary>
    /// Returns a one-item table whose entry has an empty first field and the kind converted to text
    /// by ModeConverter3.ToText between two decoded strings; a new array is built on every call.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580275041), ModeConverter3.ToText(argumentKind), StringDecoder2.GetString(1580272275));
        return entries;
    }

    /// <summary>
    /// Returns one ConfigNode2 holding the value source; the explicit cast throws
    /// InvalidCastException if a non-null source does not implement IGlyphTables, and the last
    /// decoded string matches the one GetTablesA uses.
    /// </summary>
    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] nodes = new ConfigNode2[1];
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580275066), (IGlyphTables)valueSource, StringDecoder2.GetString(1580272275));
        return nodes;
    }
}
