/*
 * Holds bbd items in a list and exposes a count, an indexer and an array copy. The indexer leaves
 * out-of-range indexes to List's own exception. Items can also be found by a four-character code.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemCollection : huc
{
    private List<bbd> items;

    internal ItemCollection(
        long a) : base(a)
    {
        items = new List<bbd>();
    }

    public int GetCount()
    {
        return items.Count;
    }

    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    public bbd this[
        int a]
    {
        get { return items[a]; }
    }

    public bbd[] ToItemArray()
    {
        return items.ToArray();
    }

    public bbd FindByCode(
        string a)
    {
        // A code of any other length throws, and a null code fails on Length. Otherwise the first
        // item whose fdpx() equals the code is returned, or null if none does.
        if (a.Length != 4)
        {
            throw new ArgumentException(StringTable.aeqn(-566640602));
        }

        foreach (bbd item in items)
        {
            if (item.fdpx().Equals(a))
            {
                return item;
            }
        }

        return null;
    }

    private sealed class Entry
    {
        public ushort code;

        public string text = string.Empty;

        public Entry()
        {
        }
    }
}
