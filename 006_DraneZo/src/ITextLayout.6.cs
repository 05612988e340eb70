/*
 * Describes a text run for measuring. It exposes its font metrics, style flags and options, font
 * name, size, baseline, vertical metrics and offsets, and a settable spacing. Widths come per
 * character, per string or substring, or as a SizeF. Kerning takes two ushort codes, and
 * ShapeGlyphs returns a list of hierarchy nodes for the list it receives.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextLayout
{
    IFontMetrics GetFontMetrics();
    FontStyleInfo GetBrush();
    bool IsBold();
    bool IsItalic();
    TextRunOptions GetTextOptions();
    float GetBaseline();
    string GetFontName();
    float GetFontSize();
    void SetSpacing(float spacing);
    float GetSpacing();
    float GetHeightScale();
    float GetAscent();
    float GetDescent();
    float GetLineSpacing();
    float GetTopOffset();
    float GetLeftOffset();
    float GetRightOffset();
    float GetCharWidth(char character);
    float MeasureText(string text);
    float MeasureTextRange(string text, int start, int length);
    SizeF MeasureSize(string text);
    float GetKerning(ushort left, ushort right);
    float GetGlyphAdvance(int glyphIndex, int nextGlyphIndex);
    List<IHierarchyNode> ShapeGlyphs(List<IHierarchyNode> nodes);
}
