/*
 * Dictionary that also supports positions: an int indexer, named EntryAt for other .NET languages,
 * reads or writes the pair at a position, and Insert and RemoveAt work by position.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

interface IIndexedDictionary<TKey, TValue> : System.Collections.Generic.IDictionary<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>, System.Collections.IEnumerable
{
    [IndexerName("EntryAt")]
    KeyValuePair<TKey, TValue> this[int index] { get; set; }

    void Insert(int index, TKey key, TValue value);
    void RemoveAt(int index);
}
