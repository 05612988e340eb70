/*
 * Enumerable collection contract for items of type T, with Push and Pop.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStack<T> : IEnumerable<T>, IEnumerable
{
    void Push(T item);
    T Pop();
}
