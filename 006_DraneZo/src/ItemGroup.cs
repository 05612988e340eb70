/*
 * Holds a header and an ordered list of child tables, and turns them into named config nodes.
 * GetTablesA always returns an empty array. GetTablesB puts the header first, then adds one node
 * for each child that is a ComponentHost2 or a DocumentSection and skips children of other types.
 * When the list is not empty but its last child is not a host, it appends a filler host that holds
 * a single text value.
 */
using System.Collections.Generic;

internal sealed class ItemGroup : IGlyphTables
{
    private FrameSettings header;
    private List<IGlyphTables> children = new List<IGlyphTables>();

    public ItemGroup()
    {
    }

    internal List<IGlyphTables> GetChildren()
    {
        var result = children;
        return result;
    }

    internal void SetChildren(List<IGlyphTables> value)
    {
        children = value;
    }

    internal FrameSettings GetHeader()
    {
        var result = header;
        return result;
    }

    internal void SetHeader(FrameSettings value)
    {
        header = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        List<ConfigNode2> tables = new List<ConfigNode2>();
        tables.Add(new ConfigNode2(StringDecoder2.GetString(1580663155), header));
        bool endsWithHost = false;
        foreach (IGlyphTables child in children)
        {
            // This flag is cleared for every child, including skipped ones, so only the last child
            // decides whether a filler is needed.
            endsWithHost = false;
            ComponentHost2 host = child as ComponentHost2;
            if (host != null)
            {
                tables.Add(new ConfigNode2(StringDecoder2.GetString(1580716535), host));
                endsWithHost = true;
            }
            else
            {
                DocumentSection section = child as DocumentSection;
                if (section != null)
                {
                    tables.Add(new ConfigNode2(StringDecoder2.GetString(1580716431), section));
                }
            }
        }
        // For example, [host, section] gets a filler and [section, host] does not; an empty child
        // list gets none.
        if (!endsWithHost && children.Count > 0)
        {
            ComponentHost2 filler = new ComponentHost2();
            filler.SetRoot(new ChildContainer4());
            filler.GetRoot().SetLeadingChild(new NamedTextValue(StringDecoder2.GetString(1580714667)));
            tables.Add(new ConfigNode2(StringDecoder2.GetString(1580716535), filler));
        }
        return tables.ToArray();
    }
}
