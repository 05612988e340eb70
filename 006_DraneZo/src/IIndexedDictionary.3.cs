/*
 * Dictionary whose entries also have positions. An int indexer reads or replaces a whole key-value
 * pair by index, and Insert and RemoveAt edit by position, next to the usual key-based IDictionary
 * members.
 */
using System.Collections.Generic;

internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
	/// <summary>
	/// IndexerName keeps this positional indexer under the CLR name Item.
	/// </summary>
	[System.Runtime.CompilerServices.IndexerName("Item")]
	KeyValuePair<TKey, TValue> this[int index] { get; set; }

	void Insert(int index, TKey key, TValue value);

	void RemoveAt(int index);
}
