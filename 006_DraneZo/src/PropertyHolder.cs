/*
 * Holds an owner coordinate and a formatter and publishes them as glyph tables. The A table
 * carries the owner and the formatter converted through SymbolConverter.ToSymbol, and the B table
 * is always empty.
 */
using System.Collections.Generic;

internal sealed class PropertyHolder : IGlyphTables
{
    private Coordinate2 owner;

    private FormatInfo formatter;

    internal Coordinate2 GetOwner()
    {
        return owner;
    }

    internal void SetOwner(Coordinate2 value)
    {
        owner = value;
    }

    internal FormatInfo GetFormatter()
    {
        return formatter;
    }

    internal void SetFormatter(FormatInfo value)
    {
        formatter = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719538), owner));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719745), SymbolConverter.ToSymbol(formatter)));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
