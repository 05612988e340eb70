/*
 * Table of rjl items keyed by uint index. It offers reverse lookup of one index or all indices for
 * an item, per-index membership and counts, removal, and clear, compact, rebuild and reset
 * operations.
 */
using System.Collections.Generic;

internal interface IIndexTable2
{
  rjl GetIndexItem(uint index);

  uint GetIndexOf(rjl item);

  List<uint> GetIndexList(rjl item);

  List<uint> GetAllIndices();

  void SetIndexItem(uint index, rjl item);

  void Clear();

  void Compact();

  void Rebuild();

  bool ContainsIndex(uint index);

  int CountIndex(uint index);

  bool RemoveIndex(uint index);

  int GetCount();

  void Reset();
}
