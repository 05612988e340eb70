/*
 * Holds a list of ItemGroup objects and reads or writes them in two passes. The first pass covers
 * a 16-bit count and each group. The second covers, for every group in order, the ItemSlot entries
 * that fill its dvec() array. Because the slots come only after all groups, the dvec() length each
 * group has after its own read decides how many slot entries are consumed for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class ItemTable : SerializableBase
{
    private short itemCount;

    private List<ItemGroup> items = new List<ItemGroup>();

    public List<ItemGroup> GetItems()
    {
        return items;
    }

    protected override void Deserialize(BinaryReader reader)
    {
        // The stored itemCount is only read here; Serialize writes items.Count instead. A zero or
        // negative count runs the loop zero times.
        itemCount = reader.ReadInt16();
        for (int x = 0; x < itemCount; x++)
        {
            ItemGroup item = new ItemGroup();
            item.__nab2fd1989c4418857b2d759b(reader);
            items.Add(item);
        }

        foreach (ItemGroup item2 in items)
        {
            for (int y = 0; y < item2.dvec().Length; y++)
            {
                ItemSlot slot = new ItemSlot();
                slot.__nab2fd1989c4418857b2d759b(reader);
                item2.dvec()[y] = slot;
            }
        }
    }

    protected override void Serialize(BinaryWriter writer)
    {
        // Count is written as a 16-bit value, so a list with more than 32767 groups does not fit
        // in it.
        writer.Write((short)items.Count);
        foreach (ItemGroup item in items)
        {
            item.__n2c7d4133c4e67b35ca3aba92(writer);
        }

        foreach (ItemGroup item2 in items)
        {
            for (int y = 0; y < item2.dvec().Length; y++)
            {
                item2.dvec()[y].__n2c7d4133c4e67b35ca3aba92(writer);
            }
        }
    }
}
