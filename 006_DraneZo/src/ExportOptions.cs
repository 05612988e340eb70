/*
 * Exposes export settings as name/value property entries for the glyph-table interface. GetTablesA
 * builds four entries in a fixed order: the kind as text, the primary counter, the secondary
 * counter and the format as a keyword. GetTablesB returns an empty array.
 */
using System.Linq;

internal sealed partial class ExportOptions : IGlyphTables
{
    private CounterHolder primaryCounter;

    /// <summary>
    /// Defaults to the ExportOptions kind, which is what GetTablesA reports first.
    /// </summary>
    private ItemKind3 kind = ItemKind3.ExportOptions;

    private CounterHolder secondaryCounter;

    private ExportFormat format = default(ExportFormat);

    public ExportOptions()
    {
    }

    public PropertyEntry2[] GetTablesA()
    {
        System.Collections.Generic.List<PropertyEntry2> list = new System.Collections.Generic.List<PropertyEntry2>();
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580671256), ValueCodec.ToText(kind)));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580718625), primaryCounter));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580671250), secondaryCounter));
        list.Add(new PropertyEntry2(StringDecoder2.GetString(1580671266), KeywordConverter5.ToKeyword(format)));
        return list.ToArray();
    }

    public ConfigNode2[] GetTablesB()
    {
        return new ConfigNode2[0];
    }
}
