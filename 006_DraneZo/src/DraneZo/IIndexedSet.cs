/*
 * Sequence contract that adds read-only positional access; IndexerName exposes the indexer to
 * other .NET languages as ItemAt.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace DraneZo;

internal interface IIndexedSet<T> : IItemSequence2<T>, IEnumerable<T>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("ItemAt")]
    T this[int index] { get; }
}
