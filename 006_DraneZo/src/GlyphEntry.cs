/// <summary>
/// Pairs a text state snapshot with a float advance and an int index.
/// </summary>
internal struct GlyphEntry
{
    internal TextStateSnapshot Glyph;
    internal float Advance;
    internal int Index;
}
