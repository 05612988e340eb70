/*
 * Enumerable sequence that also reports its count through GetCount.
 */
using System.Collections;
using System.Collections.Generic;

internal interface IReadOnlyList2<T> : IEnumerable<T>, IEnumerable
{
    int GetCount();
}
