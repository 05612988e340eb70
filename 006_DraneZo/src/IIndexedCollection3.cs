/*
 * Readable, enumerable collection with a read-only integer indexer exposed under the name Item.
 */
using System.Collections.Generic;

internal interface IIndexedCollection3<T> : IReadable<T>, IEnumerable<T>, System.Collections.IEnumerable {
  [System.Runtime.CompilerServices.IndexerName("Item")]
  T this[int index] { get; }
}
