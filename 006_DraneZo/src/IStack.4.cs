/*
 * Enumerable stack contract that adds Push and Pop for T0 items.
 */
using System.Collections.Generic;

internal interface IStack<T0> : IEnumerable<T0>
{
    void Push(T0 p0);
    T0 Pop();
}
