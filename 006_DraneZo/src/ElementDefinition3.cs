/*
 * Holds the parts of one element definition behind plain get and set accessors: a group, label,
 * kind, hint, three margins and a list of reference sets. It serializes them through IGlyphTables.
 * The group is the only property entry, and every other part becomes an attribute node in a fixed
 * order, followed by one node per reference set.
 */
using System.Collections.Generic;

internal sealed partial class ElementDefinition3 : IGlyphTables
{
    private CounterHolder group;
    private ObjectReference2 label;
    private ElementKind kind;
    private ObjectReference2 hint;
    private NamedTextValue leftMargin;
    private NamedTextValue rightMargin;
    private NamedTextValue bottomMargin;
    /// <summary>
    /// Starts as an empty list rather than null, so GetTablesB can enumerate it without a check.
    /// </summary>
    private List<ReferenceSet> items = new List<ReferenceSet>();

    internal CounterHolder GetGroup()
    {
        return group;
    }

    internal void SetGroup(CounterHolder value)
    {
        group = value;
    }

    internal ElementKind GetKind()
    {
        return kind;
    }

    internal void SetKind(ElementKind value)
    {
        kind = value;
    }

    internal ObjectReference2 GetHint()
    {
        return hint;
    }

    internal void SetHint(ObjectReference2 value)
    {
        hint = value;
    }

    internal NamedTextValue GetLeftMargin()
    {
        return leftMargin;
    }

    internal void SetLeftMargin(NamedTextValue value)
    {
        leftMargin = value;
    }

    internal NamedTextValue GetRightMargin()
    {
        return rightMargin;
    }

    internal void SetRightMargin(NamedTextValue value)
    {
        rightMargin = value;
    }

    internal NamedTextValue GetBottomMargin()
    {
        return bottomMargin;
    }

    internal void SetBottomMargin(NamedTextValue value)
    {
        bottomMargin = value;
    }

    internal ObjectReference2 GetLabel()
    {
        return label;
    }

    internal void SetLabel(ObjectReference2 value)
    {
        label = value;
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made through it show up in the next GetTablesB
    /// call.
    /// </summary>
    internal List<ReferenceSet> GetItems()
    {
        return items;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[1]
        {
            new PropertyEntry2(StringDecoder2.GetString(1580717804), (INameProvider) group)
        };
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> attributes = new List<ConfigNode2>();
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580717816), (IGlyphTables) label));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580717709), ModeNames2.ToName(kind)));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580717720), (IGlyphTables) hint));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580696750), (IGlyphTables) leftMargin));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580717741), (IGlyphTables) rightMargin));
        attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580717757), (IGlyphTables) bottomMargin));
        // Every reference set is emitted under the same attribute name, after the six fixed
        // entries and in list order. An empty list adds nothing.
        foreach (ReferenceSet reference in items)
            attributes.Add(new ConfigNode2(StringDecoder2.GetString(1580716366), (IGlyphTables) reference));
        return attributes.ToArray();
    }
}
