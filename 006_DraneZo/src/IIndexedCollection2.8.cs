/*
 * Adds two int-valued indexers, one keyed by int and one by long, both exposed under the name
 * Item.
 */
using System.Runtime.CompilerServices;

internal interface IIndexedCollection2 : mrl
{
    [IndexerName("Item")]
    int this[int index] { get; set; }

    [IndexerName("Item")]
    int this[long index] { get; set; }
}
