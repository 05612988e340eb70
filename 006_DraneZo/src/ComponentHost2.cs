/*
 * Bundles a root ChildContainer4, a label and a list of ReportField items, all assigned through
 * setters after the empty constructor. Through IGlyphTables the label becomes one four-part
 * PropertyEntry2, and the root followed by each item becomes ConfigNode2 children.
 */
using System.Collections.Generic;

internal sealed class ComponentHost2 : IGlyphTables
{
    private ChildContainer4 root;
    private string label;
    private List<ReportField> items = new List<ReportField>();

    internal ComponentHost2()
    {
    }


    internal List<ReportField> GetItems() { return items; }


    internal void SetItems(List<ReportField> value)
    {
        items = value;
    }


    internal ChildContainer4 GetRoot() { return root; }


    internal void SetRoot(ChildContainer4 value)
    {
        root = value;
    }


    internal string GetLabel() { return label; }


    internal void SetLabel(string value)
    {
        label = value;
    }


    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[]
            {
                new PropertyEntry2(
                    StringDecoder2.GetString(1580719115),
                    StringDecoder2.GetString(1580301607),
                    this.label,
                    StringDecoder2.GetString(1580726898))
            };
    }


    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> list = new List<ConfigNode2>();
        // The root entry always comes first and is added even if no root was set, so a consumer
        // can receive a ConfigNode2 holding null.
        list.Add(new ConfigNode2(StringDecoder2.GetString(1580672459), this.root));
        // Items follow in list order, each under the same decoded name.
        foreach (ReportField item in this.items) { list.Add(new ConfigNode2(StringDecoder2.GetString(1580717644), item)); }

        return list.ToArray();
    }
}
