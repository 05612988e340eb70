/*
 * A read-only list of aabi items loaded from a reader. Read moves the reader to base offset fiyp,
 * reads a list of ushort offsets, and builds one item per offset.
 */
using System.Collections.Generic;

internal sealed class ObjectList<T> : uxc where T : aabi, new()
{
    private List<T> items;

    internal ObjectList(long a) : base(a)
    {
        items = new();
    }

    public int GetCount()
    {
        return this.items.Count;
    }

    [System.Runtime.CompilerServices.IndexerName("hfru")]
    public T this[int a]
    {
        get { return this.items[a]; }
    }

    /// <summary>
    /// ToArray returns a copy, so changes to that array leave the list unchanged.
    /// </summary>
    public T[] GetItems()
    {
        return this.items.ToArray();
    }

    internal override void Read(fls a)
    {
        a.bupw(fiyp);
        List<ushort> b = uxc.fiys(a);
        for (int c = 0; c < b.Count; c++)
        {
            T d = new T();
            // Each offset is added to fiyp, so with fiyp = 100 and offset 12 the item is read from
            // 112.
            d.gpdw(fiyp + b[c], a);
            this.items.Add(d);
        }
    }
}
