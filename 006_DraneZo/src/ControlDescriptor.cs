/// <summary>
/// Supplies a one-element table of property entries and a one-element table of config nodes, both
/// built anew on each call. The entry carries the label, a decoded string that nothing here
/// changes. The node carries whatever SetTarget last stored, which is null until SetTarget is first
/// called.
/// </summary>
internal sealed class ControlDescriptor : IGlyphTables
{
    private OptionSet3 _target;
    private string _label = StringDecoder2.GetString(1580274720);

    public ControlDescriptor()
    {
    }

    internal OptionSet3 GetTarget()
    {
        return _target;
    }

    internal void SetTarget(OptionSet3 target)
    {
        _target = target;
    }

    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] entries = new PropertyEntry2[1];
        entries[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580448264), _label, StringDecoder2.GetString(1580275156));
        return entries;
    }

    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] nodes = new ConfigNode2[1];
        nodes[0] = new ConfigNode2(StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580274737), _target, StringDecoder2.GetString(1580272275));
        return nodes;
    }
}
