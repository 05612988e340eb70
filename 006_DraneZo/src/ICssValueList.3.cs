/*
 * Read-only list bound to scripts as CSSValueList: length gives the count, and item(index) returns
 * a ColorValue.
 */
using System.Runtime.CompilerServices;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("CSSValueList")]
[ElementType(ElementKind.Public)]
internal interface ICssValueList
{
    [BindingName("length")]
    int Length { get; }

    [IndexerName("Item")]
    [BindingName("item")]
    ColorValue this[int index] { get; }
}
