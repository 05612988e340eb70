/*
 * Looks up glyphs by index or by position, gives advances and a scaled advance, and reports
 * whether kerning is present.
 */
using System;
internal interface IGlyphMetrics3 {
    bool HasKerning();
    pwg GetGlyph(int index);
    Tuple<int, pwg> GetGlyphAndAdvance(float position);
    float GetAdvance(int index);
    float GetScaledAdvance(float scale);
}
