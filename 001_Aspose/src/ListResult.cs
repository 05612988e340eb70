/*
 * Adapts an ArrayList to ObjectListBase2 by forwarding count, indexing, enumeration and ranged
 * copying straight to it. The list is kept by reference, so changes made through either object are
 * seen by both, and out-of-range indexes throw from ArrayList; IndexerName sets the emitted
 * indexer name to cjqn.
 */
using System;
using System.Diagnostics;

internal sealed class ListResult : ObjectListBase2
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly System.Collections.ArrayList items;

    internal ListResult(System.Collections.ArrayList collection)
    {
        items = collection;
    }

    internal override object GetBackingItems()
    {
        return items;
    }

    public override int Count => items.Count;

    [System.Runtime.CompilerServices.IndexerName("cjqn")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public override object this[int index] { get => items[index]; set => items[index] = value; }

    public override System.Collections.IEnumerator GetEnumerator()
    {
        return items.GetEnumerator();
    }

    public override void CopyItems(int index, Array array, int arrayIndex, int count)
    {
        items.CopyTo(index, array, arrayIndex, count);
    }
}
