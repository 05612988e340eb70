/*
 * A generic enumerable stack contract with Push and Pop only.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IStack<T> : IEnumerable<T>, IEnumerable
{
    void Push(T item);
    T Pop();
}
