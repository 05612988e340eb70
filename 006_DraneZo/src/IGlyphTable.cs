/*
 * Glyph table that returns glyphs and advances by index, scales values and finds a glyph at a
 * position.
 */
using System;
internal interface IGlyphTable
{
    bool IsLoaded();
    IContentContainer GetGlyph(int index);
    System.Tuple<int, IContentContainer> FindGlyph(float position);
    float GetAdvance(int index);
    float Scale(float value);
}
