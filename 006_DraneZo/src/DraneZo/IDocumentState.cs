/*
 * State contract with modified and read-only queries, per-kvb flags, a reset, and an int-keyed
 * section map.
 */
#nullable disable
using System.Collections.Generic;

namespace DraneZo;

internal interface IDocumentState
{
  bool IsModified();

  void SetFlag(kvb arg0, bool arg1);

  void Reset();

  Dictionary<int, nec> GetSectionMap();

  bool IsReadOnly();

  void SetModified(bool arg0);
}
