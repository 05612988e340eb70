/*
 * Indexed set of IRectBounds with a count and a first item, positional access through GetAt, Fetch
 * and the Entry indexer, and lists of int indices.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedSet
{
    [IndexerName("Entry")]
    IRectBounds this[int index] { get; }

    int GetCount();
    IRectBounds GetFirst();
    IRectBounds GetAt(int p0);
    IRectBounds Fetch(int p0);
    IList<int> GetIndices(int p0);
}
