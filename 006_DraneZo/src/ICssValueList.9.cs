/*
 * DOM-named CSSValueList with a read-only length and an indexer returning Element3; the indexer is
 * named Item for COM and item for the DOM.
 */
using System.Runtime.InteropServices;

[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[DomName("CSSValueList")]
[ComVisible(CompatibilityLevel.Full)]
internal interface ICssValueList
{
    [DomName("length")]
    int Length { get; }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    [DomName("item")]
    Element3 this[int p0] { get; }
}
