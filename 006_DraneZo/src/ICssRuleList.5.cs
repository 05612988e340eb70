/*
 * Read-only list of CSS rules exposed to scripts and COM under the name CSSRuleList. It offers a
 * length, an item indexer and enumeration over ICssParentRule.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("CSSRuleList")]
[ComType(ExposureLevel.All)]
internal interface ICssRuleList : IEnumerable<ICssParentRule>, IEnumerable
{
    [DomName("length")]
    int Length { get; }

    /// <summary>
    /// IndexerName fixes the indexer's metadata name as Item, matching the script name item.
    /// </summary>
    [IndexerName("Item")]
    [DomName("item")]
    [ParameterFlag]
    ICssParentRule this[int index] { get; }
}
