/*
 * Dictionary that also tracks position, so pairs can be read, replaced, inserted or removed by
 * integer index alongside ordinary key access.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IOrderedMap<T0, T1> : System.Collections.Generic.IDictionary<T0, T1>, System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T0, T1>>, System.Collections.IEnumerable
{
  /// <summary>
  /// IndexerName exposes this position indexer as get_Pair and set_Pair rather than the default
  /// Item.
  /// </summary>
  [IndexerName("Pair")]
  KeyValuePair<T0, T1> this[int index] { get; set; }
  void InsertAt(int index, T0 key, T1 value);
  void RemoveAt(int index);
}
