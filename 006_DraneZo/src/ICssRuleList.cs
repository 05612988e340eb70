/*
 * Script-exposed CSSRuleList that enumerates ICssRule items, with a length and an indexer that
 * scripts see as item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Tag("CSSRuleList")]
[Scope(ElementKind.Dom)]
internal interface ICssRuleList : IEnumerable<ICssRule>, IEnumerable
{
    [Tag("length")]
    int Length { get; }

    [Tag("item")]
    [Exposed]
    ICssRule this[int index] { get; }
}
