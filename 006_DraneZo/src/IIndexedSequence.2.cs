/*
 * Counted enumerable with read-only positional access through an int indexer.
 */
using System.Collections.Generic;

internal interface IIndexedSequence<T> : ICountedEnumerable<T>, IEnumerable<T>, System.Collections.IEnumerable
{
	T this[int index]
	{
		get;
	}
}
