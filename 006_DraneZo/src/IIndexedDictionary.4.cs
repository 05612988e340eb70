/// <summary>
/// Dictionary whose pairs also have positions. An int indexer reads or replaces the pair at an
/// index, InsertAt adds a key and value at a position, and RemoveAt deletes by position.
/// </summary>
internal interface IIndexedDictionary<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    System.Collections.Generic.KeyValuePair<TKey, TValue> this[int index] { get; set; }

    void InsertAt(int index, TKey key, TValue value);

    void RemoveAt(int index);
}
