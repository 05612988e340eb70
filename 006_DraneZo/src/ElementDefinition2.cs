/*
 * Describes an element for IGlyphTables. GetTablesA builds two PropertyEntry2 rows, one from the
 * CounterValue container's name and one from the label. GetTablesB builds one ConfigNode2 that
 * wraps the name node. The name node starts with a fixed NamedTextValue and can be replaced. The
 * container starts null, so SetContainer must run before GetTablesA, because that method calls
 * GetName on it.
 */
using System;

internal sealed class ElementDefinition2 : IGlyphTables
{
    private CounterValue metadataContent;

    private string label;

    private NamedTextValue type = new NamedTextValue(StringDecoder2.GetString(1580720069));

    internal NamedTextValue GetNameNode()
    {
        Object l_Temp = type;
        return (NamedTextValue) l_Temp;
    }

    internal void SetNameNode(NamedTextValue value)
    {
        type = value;
    }

    internal CounterValue GetContainer()
    {
        Object l_Temp = metadataContent;
        return (CounterValue) l_Temp;
    }

    internal void SetContainer(CounterValue value)
    {
        metadataContent = value;
    }

    internal string GetLabel()
    {
        Object l_Temp = label;
        return (string) l_Temp;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        PropertyEntry2[] colDescriptor = new PropertyEntry2[2];
        // Both rows use an empty first argument and the same fourth string. Only the key in the
        // second argument and the value differ. The label may still be null here.
        colDescriptor[0] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580718051), metadataContent.GetName(), StringDecoder2.GetString(1580726898));
        colDescriptor[1] = new PropertyEntry2(string.Empty, StringDecoder2.GetString(1580696750), label, StringDecoder2.GetString(1580726898));
        return colDescriptor;
    }

    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] colComplex = new ConfigNode2[1];
        colComplex[0] = new ConfigNode2(StringDecoder2.GetString(1580699598), type);
        return colComplex;
    }
}
