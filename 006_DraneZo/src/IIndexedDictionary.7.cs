/*
 * Dictionary that also keeps its entries in order, so they can be read, set, inserted or removed
 * by integer position.
 */
using System.Collections.Generic;

internal interface IIndexedDictionary<TKey, TValue> : IDictionary<TKey, TValue>
{
    KeyValuePair<TKey, TValue> this[int index]
    {
        get;
        set;
    }

    void InsertAt(int index, TKey key, TValue value);

    void RemoveAt(int index);
}
