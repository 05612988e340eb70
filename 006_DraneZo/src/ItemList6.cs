/*
 * A record tied to a stream offset that wraps a list of IndexedItem2 and exposes its count and
 * positional access. The list starts empty in the constructor.
 */
using System.Collections.Generic;

internal sealed class ItemList6 : BinaryRecordBase
{
    private List<IndexedItem2> items;
    
    internal ItemList6(long offset) : base(offset)
    {
        this.items = new List<IndexedItem2>();
    }

    public int GetCount()
    {
        return this.items.Count;
    }
    
    public IndexedItem2 GetEntry(int index)
    {
        // The index goes straight to the list, so a negative index or one at or past GetCount
        // throws ArgumentOutOfRangeException.
        return this.items[index];
    }

    private sealed class Pair
    {
        public ushort First;
        public ushort Second;
        
        public Pair(ushort first, ushort second)
        {
            First = first;
            Second = second;
        }
    }
}
