/*
 * Exposes IBoxMetrics items by int position through an indexer named Entry, GetAt and PeekAt. It
 * also has a count, a first item and per-position index lists, and no member adds or removes
 * items.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedCollection
{
    //
    // Indexers
    //
    [IndexerName("Entry")]
    IBoxMetrics this[int p0] { get; }

    //
    // Instance methods
    //
    int GetCount();

    IBoxMetrics GetFirst();

    IBoxMetrics GetAt(int p0);

    IBoxMetrics PeekAt(int p0);

    IList<int> GetIndexList(int p0);
}
