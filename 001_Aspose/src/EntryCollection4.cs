/// <summary>
/// Keeps StyleItem entries in list order for one owning CellStyleFormat. CopyFrom appends one new
/// item per source entry, created for this collection with the same key and filled by
/// StyleItem.CopyFrom, and it does not clear existing entries. FindByKey returns the first entry
/// with a matching key, or null.
/// </summary>
internal sealed class EntryCollection4 : Aspose.Cells.CollectionBase<StyleItem>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [FieldFlag]
    private CellStyleFormat slot;

    internal EntryCollection4(CellStyleFormat owner)
    {
        slot = owner;
    }

    internal void CopyFrom(EntryCollection4 source)
    {
        for (int count = source.Count, index = 0; index < count; index++)
        {
            StyleItem item = source[index];
            StyleItem copy = new StyleItem(this, item.GetKey());
            copy.CopyFrom(item);
            AddItem(copy);
        }
    }

    internal CellStyleFormat GetOwner()
    {
        return slot;
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public StyleItem this[int index]
    {
        get
        {
            return InnerList[index];
        }
    }

    public StyleItem FindByKey(PeriodType key)
    {
        for (int index = 0; index < Count; index++)
        {
            if (this[index].GetKey() == key)
            {
                return this[index];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the new item's index, Count - 1 after adding. Keys are not checked, so with
    /// duplicates FindByKey sees only the first.
    /// </summary>
    internal int AddItem(StyleItem item)
    {
        InnerList.Add(item);
        return Count - 1;
    }
}
