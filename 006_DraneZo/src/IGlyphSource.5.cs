/// <summary>
/// Glyph contract returning a glyph for a yos code, plus the advance, bearing and outline for an
/// index.
/// </summary>
internal interface IGlyphSource
{
    IChainedBuilder GetGlyph(yos code);
    ayn GetAdvance(int index);
    ayn GetBearing(int index);
    zhd GetOutline(int index);
}
