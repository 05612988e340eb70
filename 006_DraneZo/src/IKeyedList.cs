/// <summary>
/// Dictionary whose entries also have positions. An integer indexer, named EntryAt for languages
/// that lack indexers, gets or sets the key-value pair at an index, and Insert and RemoveAt work by
/// position.
/// </summary>
internal interface IKeyedList<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable

{
	[System.Runtime.CompilerServices.IndexerName("EntryAt")]

	System.Collections.Generic.KeyValuePair<TKey, TValue> this[int index]

	{
		get;

		set;
	}

	void Insert(int index, TKey key, TValue value);

	void RemoveAt(int index);

}
