/*
 * Describes a COM-visible, enumerable list of CssRule objects whose members carry the CSSOM names
 * CSSRuleList, length and item.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[vgw]
[fxe("CSSRuleList")]
[jcd((oad)3)]
internal interface ICssRuleList : System.Collections.Generic.IEnumerable<CssRule>, System.Collections.IEnumerable
{
    [fxe("length")]
    int Length { get; }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    [fxe("item")]
    [jwx]
    CssRule this[int index] { get; }

}
