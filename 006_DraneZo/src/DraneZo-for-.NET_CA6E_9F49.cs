/*
 * Declares a counter, an abstract renderer with BeginDraw and EndDraw, a COM-visible CSSRule
 * contract and a static short-array table.
 */
using System;

internal interface ICounter2
{
    int Next();
}
internal abstract class IBaseRenderer
{
    public abstract void BeginDraw();
    public abstract void EndDraw();
}
[System.Runtime.InteropServices.ComVisible(true)]
[ElementMarker]
[DomName("CSSRule")]
[Config(ElementFlags.All)]
internal interface ICssRule2
{
    [DomName("type")]
    short Type { get; }
    [DomName("cssText")]
    string CssText { get; set; }
    [DomName("parentStyleSheet")]
    ICssStyleSheet ParentStyleSheet { get; }
    [DomName("parentRule")]
    ICssRule2 ParentRule { get; }
}
internal static class ValueTables
{
    /// <summary>
    /// readonly stops reassignment of the field after type initialization, but any code can still
    /// write to the array's elements.
    /// </summary>
    public static readonly short[] CharacterWidths;
}
