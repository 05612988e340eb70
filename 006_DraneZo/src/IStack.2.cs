using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Generic enumerable stack contract with push and pop of T items.
/// </summary>
internal interface IStack<T> : IEnumerable<T>, IEnumerable
{
    void Push(T item);
    T Pop();
}
