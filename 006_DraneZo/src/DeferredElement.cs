/// <summary>
/// Exposes a FilterChildren target through the glyph-table interface. The A table is always empty.
/// The B table is the target's own once resolved, or else a single placeholder ConfigNode2 built
/// around the target. NextId hands out increasing ids from a static counter that starts at 1.
/// </summary>
internal sealed class DeferredElement : IGlyphTables
{
    private FilterChildren target;

    private bool resolved;

    private static int nextId = 1;

    internal FilterChildren GetTarget()
    {
        return target;
    }

    internal void SetTarget(FilterChildren value)
    {
        target = value;
    }

    internal bool IsResolved()
    {
        return resolved;
    }

    internal void SetResolved(bool value)
    {
        resolved = value;
    }

    public PropertyEntry2[] GetTablesA()
    {
        return new PropertyEntry2[0];
    }

    public ConfigNode2[] GetTablesB()
    {
        if (resolved)
        {
            // After resolution the tables are delegated, so target must be non-null by then.
            return target.GetTablesB();
        }
        ConfigNode2 node = new ConfigNode2(StringDecoder2.GetString(1580716306), target);
        node.SetPrefix(StringDecoder2.GetString(1580716327));
        node.SetLocaleName(StringDecoder2.GetString(1580716350));
        return new ConfigNode2[1] { node };
    }

    internal static int NextId()
    {
        return nextId++;
    }
}
