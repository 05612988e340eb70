/// <summary>
/// Looks up the item at the cursor position through the entry. When the lookup finds an index whose
/// list has at least one element, it wraps the first element in Version2 and zmv, stores the result
/// at that position, advances position and returns true. Otherwise it leaves the position unchanged
/// and returns false.
/// </summary>
internal sealed class TagResolver : IReader
{
    private EntryItem entry;

    internal TagResolver(EntryItem entry)
    {
        this.entry = entry;
    }

    public bool TryRead(ItemCursor cursor, ref int position)
    {
        int index = this.entry.dtnh().gdaa(cursor.GetCurrentItem().euxc(position).golj());
        if (index != -1)
        {
            if (this.entry.dtni()[index].Count >= 1)
            {
                Glyph obj = new Version2(this.entry.dtni()[index][0]);
                cursor.GetCurrentItem()[position] = new zmv(obj);
                position++;
                return true;
            }
        }
        return false;
    }
}
