/// <summary>
/// Reference-counted list that copies its CacheKey2 items at construction and looks them up by
/// position or by kind.
/// </summary>
internal sealed class ElementList7 : RefCountedBase
{
    private readonly System.Collections.Generic.List<CacheKey2> items;
    internal ElementList7(System.Collections.Generic.IEnumerable<CacheKey2> source)
    {
        // The list constructor copies the source, so later changes to the enumerable don't reach
        // this list.
        items = new System.Collections.Generic.List<CacheKey2>(source);
    }
    public CacheKey2 GetItem(int index)
    {
        return items[index];
    }
    public int ItemCount()
    {
        return items.Count;
    }
    /// <summary>
    /// Linear scans return the first match; IndexOf gives -1 and Find gives null when no item has
    /// the kind.
    /// </summary>
    public int IndexOf(ValueKind2 kind)
    {
        for (int count = items.Count, i = 0; i < count; i++)
        {
            if (items[i].GetKind() == kind)
            {
                return i;
            }
        }
        return -1;
    }
    public CacheKey2 Find(ValueKind2 kind)
    {
        for (int count = items.Count, i = 0; i < count; i++)
        {
            CacheKey2 item = items[i];
            if (item.GetKind() == kind)
            {
                return item;
            }
        }
        return null;
    }
}
