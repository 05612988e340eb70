using System;

/// <summary>
/// Resolves items from indexed groups.
/// </summary>
internal sealed class FontResolver2 : ITokenReader
{
    /// <summary>
    /// Contains the indexed groups.
    /// </summary>
    private IndexedGroupNode storage;

    /// <summary>
    /// Initializes a new instance of the <see cref="FontResolver2"/> class.
    /// </summary>
    /// <param name="storage">The storage.</param>
    internal FontResolver2(IndexedGroupNode storage)
    {
        this.storage = storage;
    }

    /// <summary>
    /// Resolves the item at the given position from the first entry of its group
    /// </summary>
    /// <param name="list">The list.</param>
    /// <param name="chrCount">The position; advanced by one on success.</param>
    /// <returns>whether the item was resolved</returns>
    public bool TryRead(LayoutItem5 list, ref int chrCount)
    {
        // finds the group of the current item
        int index = storage.GetHeader().dhht(list.GetCurrentItem().gywl(chrCount).GetOwner());

        // The item's owner has no group in the header.
        if (index == -1)
        {
            return false;
        }

        // A group with no entries cannot supply a replacement.
        if (storage.GetGroups()[index].Count < 1)
        {
            return false;
        }

        // Only the first entry of the group is used, whatever the group's size.
        GlyphInfo fontInfo = new SymbolKey(storage.GetGroups()[index][0]);
        list.GetCurrentItem()[chrCount] = new ElementState3(fontInfo);
        // The position moves on only when an item was replaced, so a false result leaves it
        // unchanged.
        chrCount = chrCount + 1;
        return true;
    }
}
