/*
 * Enumerable sequence of T with first, last, next and previous access, and an ita-keyed indexer
 * that other languages see under the name ItemAt.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
internal interface IItemSequence<T> : IEnumerable<T>, IEnumerable {
    T First();
    T Last();
    T Next();
    T Previous();
    [IndexerName("ItemAt")]
    T this[ita index] {
        get;
    }
}
