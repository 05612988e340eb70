/*
 * Record at a given address holding IndexTable2 entries that callers can count and read by index;
 * CopyItems returns a new array, so changing it leaves the list untouched.
 */
using System.Collections.Generic;

internal sealed class ItemList14 : RecordBase
{
    private readonly List<IndexTable2> items = new List<IndexTable2>();

    internal ItemList14(long address) : base(address)
    {
    }

    internal int GetCount()
    {
        return items.Count;
    }

    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    internal IndexTable2 this[int index]
    {
        get
        {
            return items[index];
        }
    }

    internal IndexTable2[] CopyItems()
    {
        return items.ToArray();
    }
}
