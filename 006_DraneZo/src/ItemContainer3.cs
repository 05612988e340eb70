/*
 * Exposes its items and color space mode as glyph tables. GetTablesA returns a single entry naming
 * the mode, which is DeviceRgb until SetMode changes it. GetTablesB returns one config node per
 * item, each labelled with the same decoded string, and each item must implement IGlyphTables or
 * the cast throws InvalidCastException.
 */
using System.Collections.Generic;
using System.Linq;
sealed partial class ItemContainer3 : IGlyphTables
{
    List<ComponentHost2> items = new List<ComponentHost2>();
    ColorSpaceMode mode = ColorSpaceMode.DeviceRgb;
    /// <summary>
    /// Returns the live list, so changes by callers show up in GetTablesB.
    /// </summary>
    internal List<ComponentHost2> GetItems()
    {
        return (this.items);
    }
    internal void SetItems(List<ComponentHost2> a)
    {
        this.items = a;
    }
    internal ColorSpaceMode GetMode()
    {
        return (this.mode);
    }
    internal void SetMode(ColorSpaceMode a)
    {
        this.mode = a;
    }
    public PropertyEntry2[] GetTablesA()
    {
        return (new PropertyEntry2[] { new PropertyEntry2("ColorSpace", ColorSpaceNames.GetName(this.GetMode())) });
    }
    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> nodes = new List<ConfigNode2>();
        foreach (ComponentHost2 item in this.GetItems())
        {
            nodes.Add(new ConfigNode2(StringDecoder2.GetString(1580716535), (IGlyphTables)item));
        }
        return nodes.ToArray();
    }
}
