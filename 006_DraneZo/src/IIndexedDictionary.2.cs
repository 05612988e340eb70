using System.Collections;
using System.Collections.Generic;

internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable
{
    /// <summary>
    /// With int keys, indexing through this interface picks this positional indexer, because it
    /// hides the inherited key indexer.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Entries")]
    KeyValuePair<TKey, TValue> this[int index]
    {
        get;
        set;
    }

    void InsertAt(int index, TKey key, TValue value);

    void RemoveAt(int index);
}
