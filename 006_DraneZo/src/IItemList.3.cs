/*
 * Enumerable list of T that accepts items with Add and hands one back with Take.
 */
using System.Collections.Generic;

internal interface IItemList<T> : IEnumerable<T>, System.Collections.IEnumerable
{
    void Add(T p0);

    T Take();
}
