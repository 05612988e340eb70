/// <summary>
/// Takes an item from the source collection by index or by name and runs, against a cursor, every
/// path search that the item's codes map to. Both public Apply overloads lead into the private one.
/// It points the cursor at the item first, then asks the factory for one search per ushort code
/// under the fixed table kind, and skips codes that map to none.
/// </summary>
internal sealed class ItemVisitor : absj
{
    private idw items;

    private OpenTypeTableKind tableKind;

    private IPathFactory pathFactory;

    internal ItemVisitor(idw source, OpenTypeTableKind kind, IPathFactory factory)
    {
        if (source == null)
        {
            throw new System.ArgumentNullException(StringTable5.Lookup(-844786439));
        }
        items = source;
        tableKind = kind;
        pathFactory = factory;
    }

    public void Apply(int index, ItemCursor cursor)
    {
        Apply(items[index], cursor);
    }

    public void Apply(string name, ItemCursor cursor)
    {
        Apply(items.ccmc(name), cursor);
    }

    private void Apply(zdz item, ItemCursor cursor)
    {
        if (item == null)
        {
            // An index or name that resolves to no item ends here with ArgumentNullException,
            // before the cursor is changed.
            throw new System.ArgumentNullException(StringTable5.Lookup(-844786516));
        }
        cursor.SetHandler(item);
        foreach (ushort code in item.gmkb())
        {
            IStringSearch search = pathFactory.CreatePath(tableKind, code);
            if (search != null)
            {
                search.Contains(cursor);
            }
        }
    }
}
