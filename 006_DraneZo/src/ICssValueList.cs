/*
 * Declares a scriptable CSSValueList exposing a length and an int indexer, tagged length and item.
 */
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[Tag("CSSValueList")]
[Scope(ElementKind.Interface)]
internal interface ICssValueList {
    [Tag("length")]
    int Length4 {
        get;
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    [Tag("item")]
    CssValue3 this[int index] {
        get;
    }
}
