/*
 * Enumerable sequence that accepts added items and returns its first item.
 */
using System.Collections.Generic;

interface IOrderedList<T> : IEnumerable<T>
{
    void Add(T item);
    T GetFirst();
}
