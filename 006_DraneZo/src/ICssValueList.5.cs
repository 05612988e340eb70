/*
 * Script-visible CSSValueList with a length and index-based access to its CSS values.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Element]
[BindingName("CSSValueList")]
[ComPolicy(CompatibilityMode.Full)]
internal interface ICssValueList
{
    [BindingName("length")]
    int Length { get; }

    /// <summary>
    /// IndexerName gives the indexer the CLR name Item, matching its script binding item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    [BindingName("item")]
    CssValue this[int index] { get; }
}
