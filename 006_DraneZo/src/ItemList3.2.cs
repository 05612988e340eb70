/*
 * A list of T0 items loaded from a reader: the load method passes esle to reader.dlnx, reads
 * ushort entries through eslh and creates one item per entry, appending to any items already held.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemList3<T0> : rad where T0 : lzw, new()
{
    private List<T0> items;

    internal ItemList3(long offset)
        : base(offset)
    {
        items = new List<T0>();
    }

    public int Count()
    {
        return items.Count;
    }

    public T0 this[int index] => items[index];

    public T0[] ToArray()
    {
        return items.ToArray();
    }

    internal override void __ndfea924651f48dbefe8fbd8a(lwr reader)
    {
        reader.dlnx(esle);
        List<ushort> list = eslh(reader);
        for (int i = 0; i < list.Count; i++)
        {
            T0 item = Activator.CreateInstance<T0>();
            // Each entry is added to esle before loading; with esle 1000 and entry 24, the item
            // loads at 1024.
            item.dmga(esle + list[i], reader);
            items.Add(item);
        }
    }
}
