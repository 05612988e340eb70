/*
 * Declares a read-only CSS value list with a length and indexed item access.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomBinding]
[CssName("CSSValueList")]
[Binding(DomVersion.Level3)]
internal interface ICssValueList
{
    [CssName("length")]
    int Length
    {
        get;
    }

    [CssName("item")]
    CssValue this[int index]
    {
        get;
    }
}
