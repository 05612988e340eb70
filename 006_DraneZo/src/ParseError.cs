/*
 * Immutable record of six values, each set once by the constructor: a byte alignment, font name
 * and family strings, foreground and background objects, and a DomLocator style. The get_ methods
 * only return the stored fields. Nothing checks the values, so null strings or objects pass
 * through unchanged.
 */
using System;

sealed internal class ParseError : IDataRecord
{
    private readonly byte alignment;
    private readonly String fontName;
    private readonly String fontFamily;
    /// <summary>
    /// Stored as object, so readers must cast it to whatever type the creator stored.
    /// </summary>
    private readonly Object foreground;
    private readonly Object background;
    private readonly DomLocator style;
    public ParseError(byte alignmentValue, System.String fontNameValue, System.String fontFamilyValue, System.Object foregroundValue, System.Object backgroundValue, DomLocator styleValue)
    {
        alignment = alignmentValue;;
        fontName = fontNameValue;;
        fontFamily = fontFamilyValue;;
        foreground = foregroundValue;;
        background = backgroundValue;;
        style = styleValue;;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public byte get_Alignment()
    {
        return alignment;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string get_FontName()
    {
        return fontName;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string get_FontFamily()
    {
        return fontFamily;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object get_Foreground()
    {
        return foreground;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public object get_Background()
    {
        return background;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public DomLocator get_Style()
    {
        return style;
    }
}
