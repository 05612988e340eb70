/*
 * Exposes four settings as named attribute nodes through IGlyphTables and reports no property
 * entries. The instance fields start at fixed enum values, and a shared static table maps small
 * integer indices to item kinds.
 */
using System.Collections.Generic;

internal sealed partial class ConfigurationOptions : IGlyphTables
{
    private static ItemKind3[] charKinds;
    private CounterHolder counter;
    private ModeKind mode = (ModeKind)4;
    private ItemKind3 itemKind = (ItemKind3)61;
    private LevelKind level = (LevelKind)3;

    /// <summary>
    /// Indices above 59 return kind 0 without reading the static table, so only 0 to 59 are looked
    /// up in it.
    /// </summary>
    internal static ItemKind3 LookupChar(int index)
    {
        return index > 59 ? (ItemKind3) 0 : ConfigurationOptions.charKinds[index];
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> attributes = new List<ConfigNode2>();
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580672397), KindConverter8.KindToString(mode)));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580672391), ValueCodec.ToText(itemKind)));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580672410), (IGlyphTables) counter));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580672427), aazx.gxqg(level)));
        return attributes.ToArray();
    }
}
