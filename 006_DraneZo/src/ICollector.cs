/*
 * Enumerable collection of T whose two methods each take a value of type T to add.
 */
using System.Collections;
using System.Collections.Generic;

interface ICollector<T> : IEnumerable<T>, IEnumerable
{
    void Add(T item);

    void AddRange(T items);
}
