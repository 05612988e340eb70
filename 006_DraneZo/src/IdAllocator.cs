/*
 * Tracks which ids from 1 upward are taken, with bit n-1 standing for id n, and keeps nextId at
 * the first free id after the last change. MarkRange reserves a block of ids, while CompactList
 * rebuilds every bit from a list whose slot i holds id i+1.
 */
using System.Collections;
using System.Collections.Generic;

#nullable enable

internal sealed class IdAllocator
{
    int nextId = 1;
    BitArray allocated = new BitArray(1000);

    public IdAllocator()
    {
    }

    internal int GetNextId()
    {
        return nextId;
    }

    internal void MarkRange(
        int firstId,
        int lastId)
    {
        // Ids are 1-based and bits 0-based, so MarkRange(3, 5) sets bits 2 to 4, then nextId
        // starts at 6 and skips any ids already taken.
        for (int index = firstId - 1; index < lastId; ++index)
            allocated.Set(index, true);
        nextId = lastId + 1;
        while (allocated.Get(nextId - 1))
            ++nextId;
    }

    internal void CompactList(List<Countdown?> items)
    {
        allocated.SetAll(false);
        for (int i = 0; i < items.Count; ++i)
        {
            Countdown? item = items[i];
            if (item != null)
            {
                // An item whose Decrement reaches zero frees its slot and id.
                if (item.Decrement() == 0)
                    items[i] = null;
                else
                    allocated.Set(i, true);
            }
        }
        nextId = 1;
        while (allocated.Get(nextId - 1))
            ++nextId;
    }

    public bool IsAllocated(int id)
    {
        return allocated.Get(id - 1);
    }
}
