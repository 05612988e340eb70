/*
 * Element node that stores a name. The named constructor rejects any non-null name that fails
 * i.iyt(name, true).
 */
using System;

internal sealed class BookmarkNode : ElementNodeBase, IItemMarker
{
    private string name;

    internal BookmarkNode()
    {
    }

    internal BookmarkNode(string name)
    {
        // A null name skips the check and is stored as null.
        if (name != null && !i.iyt(name, true))
        {
            throw new ArgumentException(string.Format(StringTable.Lookup(2080323393), name), StringTable.Lookup(2080323455));
        }

        this.name = name;
    }
}
