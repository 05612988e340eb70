/*
 * Font metrics contract: style flags, ascent, descent, leading, line spacing, widths, underline
 * and strikeout geometry, character, string and substring widths, kerning between two ushort
 * values, indexed character spacing, and layout of shape-node lists.
 */
using System.Collections.Generic;
using System.Drawing;

internal interface ITextMetrics2
{
    ITextMetrics GetFont();

    qyk GetBrush();

    bool IsBold();

    bool IsItalic();

    gdw GetFontStyle();

    float GetAscent();

    string GetFontName();

    float GetDescent();

    /// <summary>
    /// SetSize is the only method in this interface that changes state.
    /// </summary>
    void SetSize(float size);

    float GetLeading();

    float GetLineSpacing();

    float GetMaxWidth();

    float GetMinWidth();

    float GetUnderlinePosition();

    float GetUnderlineThickness();

    float GetStrikeoutPosition();

    float GetStrikeoutThickness();

    float GetCharWidth(char character);

    float GetStringWidth(string text);

    float GetStringWidth(string text, int start, int length);

    SizeF MeasureString(string text);

    float GetKerning(ushort left, ushort right);

    float GetCharSpacing(int index, char character);

    List<IShapeNode> LayoutItems(List<IShapeNode> items);
}
