/*
 * Font metrics contract: read-only face, metrics, style flags, encoding, family name and float
 * measures, with size as the only settable value. It also measures characters, strings and kerning
 * pairs, and shapes a glyph list.
 */
using System.Collections.Generic;

internal interface ITextMetrics2
{
    ITextStyle GetFontFace();

    FontMetricsObject GetFontMetrics();

    bool IsBold();

    bool IsItalic();

    EncodingObject GetEncoding();

    float GetAscent();

    string GetFamilyName();

    float GetSize();
    void SetSize(float size);

    float GetDescent();

    float GetLineGap();

    float GetCapHeight();

    float GetXHeight();

    float GetStemWidth();

    float GetUnderlinePosition();

    float GetUnderlineThickness();

    float GetAverageWidth();

    float MeasureChar(char character);

    float MeasureText(string text);
    /// <summary>
    /// Measures only the slice of length characters that begins at start, rather than the whole
    /// string.
    /// </summary>
    float MeasureText(string text, int start, int length);

    System.Drawing.SizeF MeasureSize(string text);

    /// <summary>
    /// Kerning is looked up for an ordered pair of ushort codes.
    /// </summary>
    float MeasureKerning(ushort first, ushort second);

    float MeasureGlyph(int index, char character);

    /// <summary>
    /// Takes a GlyphInfo list and returns a GlyphInfo list.
    /// </summary>
    System.Collections.Generic.List<GlyphInfo> ShapeGlyphs(System.Collections.Generic.List<GlyphInfo> glyphs);
}
