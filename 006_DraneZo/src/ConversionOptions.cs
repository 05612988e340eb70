/*
 * Reports three property entries in a fixed order: the mode turned into text by ModeConverter11,
 * then the first and second CounterHolder values, and no child nodes.
 */
using System.Collections.Generic;

internal sealed partial class ConversionOptions : IGlyphTables
{
    /// <summary>
    /// Auto unless it is changed, so a fresh instance reports Auto in its first entry.
    /// </summary>
    private ConversionMode2 mode = ConversionMode2.Auto;
    private CounterHolder first;
    private CounterHolder second;


    public PropertyEntry2[] GetTablesA()
    {
        List<PropertyEntry2> list = new List<PropertyEntry2>();
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580698809), ModeConverter11.ModeToString(this.mode)));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719909), this.first));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580719925), this.second));
        return list.ToArray();
    }


    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
