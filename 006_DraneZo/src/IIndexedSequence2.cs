/*
 * Counted sequence adding read-only integer indexing, exposed under the indexer name Items.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedSequence2<T0> : ICountedSequence<T0>, IEnumerable<T0>, IEnumerable
{
	[IndexerName("Items")]
	T0 this[int index] { get; }
}
