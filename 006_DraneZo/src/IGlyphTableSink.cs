/*
 * Accepts an int-keyed glyph table with either of two value types.
 */
using System.Collections.Generic;

internal interface IGlyphTableSink
{
    void SetGlyphTable(Dictionary<int, IRangeSource> table);
    void SetGlyphTable(Dictionary<int, IIntArrayProvider> table);
}
