/*
 * Dictionary that also keeps its entries in order, adding position-based access to the key-value
 * pairs.
 */
using System.Collections.Generic;
using System.Collections;

internal interface IOrderedMap<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    [System.Runtime.CompilerServices.IndexerName("EntryAt")]
    System.Collections.Generic.KeyValuePair<TKey, TValue> this[int index] { get; set; }
    /// <summary>
    /// Places a new key and value at the given position rather than at the end, and RemoveAt
    /// removes by position instead of by key.
    /// </summary>
    void InsertAt(int index, TKey key, TValue value);
    void RemoveAt(int index);
}
