/*
 * Exposes a font's vertical metrics such as ascent, descent, line gap, cap and x heights and
 * underline values, measures characters and strings, and gives kerning between two ushort glyphs.
 * Scale alone has a setter here; Arrange takes and returns ILayoutNode lists.
 */
using System.Collections.Generic;

internal interface ITextMetrics
{
    rzl GetFont();

    jxv GetEncoding();

    bool IsBold();

    bool IsItalic();

    tlg GetStyle();

    float GetSize();

    string GetName();

    float GetScale();

    void SetScale(float scale);

    float GetAscent();

    float GetDescent();

    float GetLineGap();

    float GetCapHeight();

    float GetXHeight();

    float GetUnderlinePosition();

    float GetUnderlineThickness();

    float GetLineHeight();

    float MeasureChar(char character);

    float MeasureString(string text);

    float MeasureString(string text, int start, int length);

    System.Drawing.SizeF MeasureSize(string text);

    float GetKerning(ushort first, ushort second);

    float GetCharWidth(int index, char character);

    List<ILayoutNode> Arrange(List<ILayoutNode> nodes);
}
