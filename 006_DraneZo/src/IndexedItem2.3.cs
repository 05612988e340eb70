/*
 * Pairs a public integer Index with an indexer handed to the base class.
 */
using System;

internal sealed class IndexedItem2 : IndexedItemBase
{
    public Int32 Index;

    public IndexedItem2(int index, IIndexer indexer)
        : base(indexer)
    {
        this.Index = index;
    }
}
