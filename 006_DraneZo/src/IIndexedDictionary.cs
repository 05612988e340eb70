/*
 * A dictionary that also keeps a position for each entry, so entries can be read, replaced,
 * inserted or removed as key-value pairs by int index.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable
{
    [IndexerName("Entry")]
    KeyValuePair<TKey, TValue> this[int index] { get; set; }

    void Insert(int index, TKey key, TValue value);

    void RemoveAt(int index);
}
