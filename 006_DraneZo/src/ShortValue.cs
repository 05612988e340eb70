/*
 * Wraps a short so it can serve as a name provider and as IGlyphTables. GetName formats the value,
 * GetTablesA yields no rows, and GetTablesB yields one node holding the formatted name.
 */
using System;

internal sealed class ShortValue : IGlyphTables, INameProvider
{
    private short headerLevel;

    internal ShortValue(short headerLevel)
    {
        this.headerLevel = headerLevel;
    }

    internal short GetValue()
    {
        Object l_Temp = headerLevel;
        return (short) l_Temp;
    }

    internal void SetValue(short value)
    {
        headerLevel = value;
    }

    public string GetName()
    {
        string text = string.Format(StringDecoder2.GetString(1580674870), headerLevel);
        return text;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        ConfigNode2[] colComplex = new ConfigNode2[1];
        // The name is formatted at call time, so a SetValue made earlier changes what this node
        // holds.
        colComplex[0] = new ConfigNode2(StringDecoder2.GetString(1580719538), GetName());
        return colComplex;
    }
}
