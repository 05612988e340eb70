/*
 * Keeps a list of entries, each pairing an ILayoutNode2 with an integer order value.
 */
#nullable disable
using System.Collections.Generic;

internal sealed class EntryCollection12
{
    private List<EntryCollection12.Entry> entries = new List<EntryCollection12.Entry>();

    public EntryCollection12()
    {
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers add and remove entries directly.
    /// </summary>
    internal List<EntryCollection12.Entry> GetEntries()
    {
        return entries;
    }

    /// <summary>
    /// Both values are fixed at construction and are only read afterwards.
    /// </summary>
    internal sealed class Entry
    {
        private ILayoutNode2 item;
        private int order;

        public Entry(ILayoutNode2 a, int b)
        {
            item = a;
            order = b;
        }

        internal ILayoutNode2 GetItem()
        {
            return item;
        }

        internal int GetOrder()
        {
            return order;
        }
    }
}
