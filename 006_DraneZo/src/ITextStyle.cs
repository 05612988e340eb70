/*
 * Text styling and measurement contract covering font name, size, bold and italic flags,
 * alignment, paragraph style, indents, spacing before and after, character spacing, width,
 * baseline and scaling, plus measurement of characters, strings, substrings and kerning pairs, and
 * resolution of layout node lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Size = System.Drawing.Size;

internal interface ITextStyle
{
    ITextStyle2 GetLineSpacing();

    FontStyle2 GetAlignment();

    bool IsBold();

    bool IsItalic();

    ParagraphStyle GetParagraphStyle();

    float GetSize();

    string GetFontName();

    float GetLeftIndent();

    void SetSpacing(float p0);

    float GetRightIndent();

    float GetFirstLineIndent();

    float GetSpaceBefore();

    float GetSpaceAfter();

    float GetCharSpacing();

    float GetMaxWidth();

    float GetBaseline();

    /// <summary>
    /// Leading and kerning are nullable, so callers must handle the case where no value is set.
    /// </summary>
    System.Nullable<float> GetLeading();

    System.Nullable<float> GetKerning();

    float GetScaling();

    float MeasureChar(char p0);

    float MeasureText(string p0);

    float MeasureText(string p0, int p1, int p2);

    SizeF MeasureSize(string p0);

    float GetKerningPair(ushort p0, ushort p1);

    float GetAdvance(int p0, int p1);

    List<ILayoutNode> ResolveLists(List<ILayoutNode> p0);
}
