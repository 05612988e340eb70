/*
 * Exposes an array of LineStyle6 values as an IGlyphTables with no property entries and one child
 * ConfigNode2 per style, each using that style as its container under the same name.
 */
using System.Collections.Generic;

internal sealed class ItemScope : IGlyphTables
{
    public ItemScope(LineStyle6[] a)
    {
        this.styles = a;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> list = new List<ConfigNode2>();
        foreach (LineStyle6 style in this.styles)
        {
            list.Add(new ConfigNode2(StringDecoder2.GetString(1580671747), style));
        }
        return list.ToArray();
    }

    private LineStyle6[] styles;
}
