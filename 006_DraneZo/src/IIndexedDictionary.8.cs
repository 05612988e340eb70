/// <summary>
/// Dictionary whose entries also keep positions, so a key and value pair can be read, replaced,
/// inserted or removed by integer index through the EntryAt indexer.
/// </summary>
internal interface IIndexedDictionary<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
	[System.Runtime.CompilerServices.IndexerName("EntryAt")]
	System.Collections.Generic.KeyValuePair<TKey, TValue> this[int index] { get; set; }

	void InsertAt(int index, TKey key, TValue value);

	void RemoveAt(int index);
}
