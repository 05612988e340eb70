/*
 * Dictionary whose pairs also have positions, inserted, removed or accessed by index.
 */
using System.Collections.Generic;
using System.Collections;
internal interface IOrderedMap<TKey,TValue> : System.Collections.Generic.IDictionary<TKey,TValue>
{
void InsertPair(int index, TKey key, TValue value);
void RemoveEntryAt(int index);
/// <summary>
/// Exposes the indexer as Entry instead of Item in metadata.
/// </summary>
[System.Runtime.CompilerServices.IndexerName("Entry")]
System.Collections.Generic.KeyValuePair<TKey,TValue> this [int index] {
get;set;
}
}
