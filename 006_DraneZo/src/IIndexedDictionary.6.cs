/*
 * Dictionary whose entries also have positions: entries can be read, replaced, inserted or removed
 * by index, and the positional indexer is compiled under the name EntryAt.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable
{
	[IndexerName("EntryAt")]
	KeyValuePair<TKey, TValue> this[int index] { get; set; }

	void InsertAt(int index, TKey key, TValue value);

	void RemoveAt(int index);
}
