/*
 * Stores an entry index, the owning FontCollection and a list of ItemTable objects, passing its
 * offset to the base table; getters expose the index and the items by position.
 */
using System.Collections.Generic;

internal sealed class FontIndexEntry : GlyphTableBase
{
    private int entryIndex;
    private FontCollection fontCollection;
    private List<ItemTable> items = new List<ItemTable>();

    internal FontIndexEntry(long offset, FontCollection collection) : base(offset)
    {
        fontCollection = collection;
    }

    public int GetEntryIndex()
    {
        return entryIndex;
    }

    public ItemTable GetItem(int index)
    {
        return items[index];
    }
}
