/*
 * List contract over IElementNode that is enumerable and has a Count method instead of a property.
 * It also offers an Item indexer, ToArray, Add, and removal by element or by position.
 */
using System.Collections.Generic;

internal interface IItemList : System.Collections.Generic.IEnumerable<IElementNode>, System.Collections.IEnumerable
{
    int Count();

    [System.Runtime.CompilerServices.IndexerName("Item")]
    IElementNode this[int index] {get; }

    IElementNode[] ToArray();

    void Add(IElementNode element);

    void Remove(IElementNode element);

    void RemoveAt(int index);
}
