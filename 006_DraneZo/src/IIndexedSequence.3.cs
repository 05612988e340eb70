/*
 * Adds read-only positional access to a counted, enumerable collection of T.
 */
using System.Collections.Generic;

internal interface IIndexedSequence<T> : ICountedCollection<T>, IEnumerable<T>, System.Collections.IEnumerable
{
	T this[int index] { get; }
}
