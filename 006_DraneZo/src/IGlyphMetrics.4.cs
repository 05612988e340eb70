/// <summary>
/// Per-glyph measurements: a float advance and bearing, plus the character the glyph represents.
/// </summary>
internal interface IGlyphMetrics {
    float GetAdvance();
    char GetGlyphCharacter();
    float GetBearing();
}
