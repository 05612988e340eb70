/*
 * Enumerates items of T and also yields the first, last, next and previous item, or an item chosen
 * by an UpdateKind.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

interface IIndexedCollection4<T> : IEnumerable<T>, IEnumerable
{

    T GetFirst();

    T GetLast();

    T GetNext();

    T GetPrevious();

    [IndexerName("Item")]
    T this[UpdateKind kind] { get; }
}
