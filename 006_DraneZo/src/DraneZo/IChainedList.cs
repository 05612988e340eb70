/*
 * Two list contracts over item traversal: a generic base with first, last, next and previous
 * accessors and a key indexer, and an IItemNode list that adds head, tail and an emptiness check.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IChainedList : IItemList5<IItemNode>, System.Collections.Generic.IEnumerable<IItemNode>, System.Collections.IEnumerable
{
    IItemNode GetHead();

    IItemNode GetTail();

    IItemNode GetNext();

    IItemNode GetPrevious();

    bool IsEmpty();
}

internal interface IItemList5<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    T GetFirstItem();

    T GetLastItem();

    T GetNextItem();

    T GetPrevItem();

    /// <summary>
    /// IndexerName makes other .NET languages see this indexer as ItemByKey instead of the default
    /// Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("ItemByKey")]
    T this[ItemKey key] { get; }
}
