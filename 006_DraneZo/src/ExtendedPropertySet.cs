/*
 * Exposes two flags, four providers, an extra child and a counter as glyph tables. The A table
 * holds one entry for the counter. The B table holds seven ConfigNode2 entries, one per field,
 * each under its own fixed label.
 */
using System.Collections.Generic;

internal sealed class ExtendedPropertySet : IGlyphTables
{
    private BooleanFlag2 firstFlag;

    private BooleanFlag2 secondFlag;

    private PropertyProvider2 firstProvider;

    private PropertyProvider2 secondProvider;

    private PropertyProvider2 thirdProvider;

    private PropertyProvider2 fourthProvider;

    private ExtraChild extraChild;

    private CounterHolder counter;

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[1]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580718051), counter)
        };
    }

    public ConfigNode2[] GetTablesB()
    {
        // List order follows field order, and a null field is passed to its node as it is.
        List<ConfigNode2> list = new List<ConfigNode2>();
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719249), firstFlag));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719264), secondFlag));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719286), firstProvider));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719940), secondProvider));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719957), thirdProvider));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719976), fourthProvider));
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580719992), extraChild));
        return list.ToArray();
    }
}
