/*
 * Font description contract: name and flags, bold and italic tests, vertical metrics such as
 * ascent, descent, x-height and cap height, glyph, width and height tables, an encoding, a parent
 * page content, and per-code character metrics; Clone returns another IFontDescriptor.
 */
using System;
using System.Collections.Generic;

internal interface IFontDescriptor
{
    IFontDescriptor Clone();

    string FontName();

    int Flags();

    bool IsBold();

    IPageContent Parent();

    double Ascent();

    bool IsItalic();

    Dictionary<int, ppq> Glyphs();

    double Descent();

    double XHeight();

    IMatrixTransform Widths();

    IMatrixTransform Heights();

    day Encoding();

    double MaxWidth();

    double CapHeight();

    cja Metrics();

    ICharMetrics GetCharMetrics(int code);
}
