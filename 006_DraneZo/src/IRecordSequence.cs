/*
 * An enumerable sequence of T that also reports its element count through GetCount.
 */
using System.Collections.Generic;

internal interface IRecordSequence<T> : IEnumerable<T>, System.Collections.IEnumerable
{
    int GetCount();
}
