/*
 * Indexed, enumerable collection of IElementCollection entries with a count and an array copy,
 * which can add an item and remove one by reference or by position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

#nullable disable
internal interface ICellCollection : IEnumerable<IElementCollection>, IEnumerable
{
  int GetCount();

  /// <summary>
  /// IndexerName gives the indexer's compiled property the name Item.
  /// </summary>
  [IndexerName("Item")]
  IElementCollection this[int p0] { get; }

  IElementCollection[] ToArray();

  void Add(
    IElementCollection p0);

  void Remove(IElementCollection p0);

  void RemoveAt(int p0);
}
