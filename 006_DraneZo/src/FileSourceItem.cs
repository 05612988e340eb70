/// <summary>
/// Holds a target counter and a label and reports both as property entries in GetTablesA.
/// GetTablesA reads target's text, so SetTarget must be called first. GetTablesB always yields an
/// empty array.
/// </summary>
internal sealed class FileSourceItem : IGlyphTables
{
    private CounterValue target;

    private string label;

    internal CounterValue GetTarget()
    {
        return target;
    }

    internal void SetTarget(CounterValue value)
    {
        target = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[2]
        {
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580718051), target.GetText(), StringDecoder2.GetString(1580275156)),
            new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580696750), label, StringDecoder2.GetString(1580275156))
        };
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
