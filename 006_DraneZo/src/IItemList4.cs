/*
 * Bounds list read through the BoundsAt indexer or GetAt, with a first item, removal and per-block
 * indices.
 */
using System.Collections.Generic;

internal interface IItemList4
{
    [System.Runtime.CompilerServices.IndexerName("BoundsAt")]
    IBounds this[int index] { get; }
    int GetCount();
    IBounds GetFirst();
    IBounds GetAt(int index);
    IBounds RemoveAt(int blockIndex);
    IList<int> GetIndices(int blockIndex);
}
