/*
 * Enumerable sequence with first, last, next and previous access plus an indexer positioned by
 * jbs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DraneZo
{
    internal interface ISequence<T> : IEnumerable<T>
    {
        T GetFirst();
        T GetLast();
        T GetNext();
        T GetPrevious();
        [IndexerName("Item")]
        T this[jbs position] { get; }
    }
}
