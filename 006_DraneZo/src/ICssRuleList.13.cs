/*
 * COM-visible CSSRuleList that can be enumerated and indexed by position, with its length exposed.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(true)]
[lda]
[odl("CSSRuleList")]
[pmt(kar.All)]
internal interface ICssRuleList : IEnumerable<ICssRule2>, System.Collections.IEnumerable
{
    [odl("length")]
    int Length { get; }

    /// <summary>
    /// Exposed to script as item, and carries the zrr attribute.
    /// </summary>
    [odl("item")]
    [zrr]
    ICssRule2 this[int index] { get; }
}
