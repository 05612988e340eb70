using System;

using System.Collections.Generic;

using System.Drawing;

using System.Drawing.Drawing2D;

using DraneZo;

/// <summary>
/// Getters only: formatting is read through this interface, never changed. Colours are
/// System.Drawing values and sizes and spacings are floats. Each tab stop pairs a PointF with a
/// string.
/// </summary>
internal interface ITextFormatInfo
{
    Color GetForeground();

    bool HasBackground();

    Color GetBackground();

    Color GetBorderColor();

    Color GetShadowColor();

    Color GetHighlightColor();

    Color GetUnderlineColor();

    Segment GetTopSegment();

    Segment GetBottomSegment();

    Segment GetLeftSegment();

    Segment GetRightSegment();

    float GetFontSize();

    float GetRightMargin();

    float GetLeftMargin();

    float GetBorder();

    float GetSidebar();

    float GetIndent();

    float GetFirstLine();

    float GetKerning();

    float GetOutdent();

    float GetLineSpacing();

    float GetWordSpacing();

    float GetCharSpacing();

    float GetTopMargin();

    float GetBottomMargin();

    float GetScale();

    float GetRise();

    float GetTabSize();

    bool IsBold();

    bool IsItalic();

    bool IsUnderline();

    IEnumerable<Tuple<PointF, string>> GetTabStops();
}
