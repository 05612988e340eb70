/*
 * Enumerable of T that is indexed by a pen key and has GetFirst through GetFourth accessors.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedEnumerable<T> : IEnumerable<T>, IEnumerable
{
    [IndexerName("Item")]
    T this[pen p0] { get; }

    T GetFirst();
    T GetSecond();
    T GetThird();
    T GetFourth();
}
