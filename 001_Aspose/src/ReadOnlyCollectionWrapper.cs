/*
 * A read-only view that forwards Contains, Count, CopyTo and enumeration to the collection passed
 * in. It keeps that reference rather than a copy, so later changes to the collection show through,
 * and null is rejected at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ReadOnlyCollectionWrapper<T> : ReadOnlyGenericCollection<T>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly ICollection<T> collection;

    internal ReadOnlyCollectionWrapper(ICollection<T> c)
    {
        if (c == null)
        {
            throw new ArgumentNullException("collection");
        }
        collection = c;
    }

    public override bool Contains(T c)
    {
        return collection.Contains(c);
    }

    public override int Count => collection.Count;

    public override void CopyTo(T[] c, int e)
    {
        collection.CopyTo(c, e);
    }

    public override IEnumerator<T> GetEnumerator()
    {
        return collection.GetEnumerator();
    }
}
