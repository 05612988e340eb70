/*
 * Looks up glyphs by integer index or by float position, and gives per-index widths and a
 * width-scaling step.
 */
using System;

internal interface IGlyphIndex
{
    bool HasGlyphs();

    IPageList GetGlyph(int index);

    Tuple<int, IPageList> FindGlyph(float position);

    float GetWidth(int index);

    float GetScaledWidth(float width);
}
