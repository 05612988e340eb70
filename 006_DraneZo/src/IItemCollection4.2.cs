/*
 * Adds Add and Remove to a generic enumerable, giving a small mutable collection contract with no
 * count or indexer.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IItemCollection4<T> : IEnumerable<T>, IEnumerable
{
    void Add(T item);
    void Remove(T item);
}
