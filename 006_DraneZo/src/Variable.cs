/// <summary>
/// Holds a label and an ExportContext target and describes them as single-entry tables. GetTablesA
/// builds one PropertyEntry2 carrying the current label, and GetTablesB builds one ConfigNode2
/// carrying the target cast to IGlyphTables.
/// </summary>
internal sealed class Variable : IGlyphTables
{
    private string label;

    private ExportContext target;

    internal string Label()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal ExportContext Target()
    {
        return target;
    }

    internal void SetTarget(ExportContext value)
    {
        target = value;
    }

    /// <summary>
    /// Builds a new one-element array on each call, so it reflects the label at that moment.
    /// </summary>
    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580436818), label, StringDecoder2.GetString(1580272275));
        return entries;
    }

    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] nodes = new ConfigNode2[1];
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580275138), StringDecoder2.GetString(1580275138), (IGlyphTables)Target(), StringDecoder2.GetString(1580275156));
        return nodes;
    }
}
