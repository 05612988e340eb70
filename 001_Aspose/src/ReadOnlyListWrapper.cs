/*
 * Read-only view over an existing IList<T>. Every member forwards to the wrapped list, which is
 * held by reference, so later changes to that list show through.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ReadOnlyListWrapper<T> : ReadOnlyListBase<T>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IList<T> items;

    /// <summary>
    /// A null list is rejected here, so the members never need to check for it.
    /// </summary>
    internal ReadOnlyListWrapper(IList<T> list)
    {
        if (list == null)
        {
            throw new ArgumentNullException("inputlist");
        }
        items = list;
    }

    public override int Count { get { return items.Count; } }

    public override bool Contains(T item) { return items.Contains(item); }

    public override void CopyTo(T[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }

    public override IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }

    public override int IndexOf(T item) { return items.IndexOf(item); }

    protected override T GetItemAt(int index) { return items[index]; }
}
