/*
 * Read-only wrapper over a list of items that reports a match when any of its items matches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class ItemCollection4 : ItemBase2
{
    private readonly List<ItemBase2> items;
    private bool matched;
    internal ItemCollection4(List<ItemBase2> list)
    {
        items = list;
        matched = false;
    }

    public ItemBase2 this[int index]
    {
        get
        {
            // Any failure of the list indexer, such as an index outside 0..Count-1, surfaces as an
            // ArgumentOutOfRangeException.
            try
            {
                return items[index];
            }
            catch
            {
                throw new ArgumentOutOfRangeException();
            }
        }
    }

    public int CountItems()
    {
        return items.Count;
    }

    public override IEnumerator<ItemBase2> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    /// <summary>
    /// A positive result is cached in matched. A negative result is not cached, so each later call
    /// scans the items again.
    /// </summary>
    internal override bool AnyMatches()
    {
        if (matched)
        {
            return true;
        }

        if (items.Find(item => item.AnyMatches()) != null)
        {
            matched = true;
            return true;
        }

        return false;
    }
}
