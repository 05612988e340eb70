/*
 * An enumerable sequence that also reports its size through its own Count method.
 */
using System.Collections.Generic;

internal interface ICountedEnumerable<T>
    : IEnumerable<T>, System.Collections.IEnumerable
{
    int Count();
}
