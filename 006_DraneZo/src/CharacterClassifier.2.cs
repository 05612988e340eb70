/*
 * Gives the rest of the program one static entry point for font work. Each member except
 * GetGlyphMetrics passes its arguments unchanged to a FontCache4 method and returns its result.
 * GetGlyphMetrics looks the character up in the measurer's character map, fetches that glyph's
 * metrics from the native font, and scales design units to the font size.
 */
using System.Drawing;
using System.Security;

/// <summary>
/// Isolates font metrics for application
/// </summary>
[SecuritySafeCritical]
internal sealed class CharacterClassifier
{

    static public ElementBase5 CreateSizedFont(string fontName, int emSize, FontStyle fntStyle)
    {
        return FontCache4.GetCachedFont(fontName, emSize, fntStyle);
    }


    static public string ResolveFontName(string text, int emSize)
    {
        return FontCache4.FindFontFamilyName(text, emSize);
    }


    internal static FontBounds CreateFontFace(string text, FontMetrics5 metrics)
    {
        return FontCache4.MeasureText(text, metrics);
    }


    internal static Triple2 GetGlyphMetrics(char value, FontMetrics5 metrics)
    {
        GlyphInfo glyph = metrics.GetMeasurer().GetFontProgram().GetCharacterMap().GetGlyph(value);
        GlyphMetrics glyphMetrics = metrics.GetNativeFont().GetGlyphMetrics(new Version2((uint)glyph.GetGlyphIndex()));
        BoundsRect2 bounds = glyphMetrics.GetBounds();

        // Each value is units times font size divided by units per em; an advance of 1024 at size
        // 12 with 2048 units per em gives 6. The third value negates the bounds' bottom, so a
        // negative bottom comes out positive.
        return new Triple2(
            glyph.GetAdvanceWidth() * metrics.GetMeasurer().GetFontSize() / glyphMetrics.GetUnitsPerEm(),
            (float)bounds.GetLeft() * metrics.GetMeasurer().GetFontSize() / glyphMetrics.GetUnitsPerEm(),
            -(float)bounds.GetBottom() * metrics.GetMeasurer().GetFontSize() / glyphMetrics.GetUnitsPerEm());
    }


    static public ElementBase5 CreateNamedFont(string fontName)
    {
        return FontCache4.LoadFontResource(fontName);
    }


    static public ElementBase5 CreateStyledFont(string fontName, int emSize, FontStyle fntStyle)
    {
        return FontCache4.GetFont(fontName, emSize, fntStyle);
    }


    static public string GetFontKey(string fontName, int emSize, FontStyle fntStyle)
    {
        return FontCache4.ResolveFamilyName(fontName, emSize, fntStyle);
    }


    static public string GetFontDescription(string text, FontStyle fntStyle, float emSize)
    {
        return FontCache4.ResolveFontName(text, fntStyle, emSize);
    }


    static public FontData2 LoadFontFile(string fileName)
    {
        return FontCache4.ReadEmbeddedFont(fileName);
    }


}
