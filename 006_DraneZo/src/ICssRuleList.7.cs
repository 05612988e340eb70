/*
 * Read-only rule list bound to the DOM CSSRuleList name. It exposes length and an indexer compiled
 * under the name Item and marked for DOM indexing, and it can be enumerated with foreach.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSRuleList")]
[Binding(DomVersion.Level3)]
internal interface ICssRuleList : IEnumerable<ICssRule>, IEnumerable
{
  [CssName("length")]
  int Length { get; }

  [System.Runtime.CompilerServices.IndexerName("Item")]
  [CssName("item")]
  [DomIndexer]
  ICssRule this[int index]
  {
    get;
  }
}
