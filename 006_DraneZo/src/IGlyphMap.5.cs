/*
 * Maps characters to glyph bounds by indexer or GetGlyph, glyph indexes to bounds, and glyph
 * indexes back to their characters; IndexerName exposes the indexer as Glyph.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal interface IGlyphMap
{
    [IndexerName("Glyph")]
    IIntRangeBounds this[char index] { get; }

    int GetCount();
    IIntRangeBounds GetFirstGlyph();
    IIntRangeBounds GetGlyph(char character);
    IIntRangeBounds GetGlyphAt(int index);
    IList<char> GetCodes(int glyphIndex);
}
