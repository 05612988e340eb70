/// <summary>
/// Glyph metrics: a name, an advance, and a measure and kerning between two ints, plus Scale, which
/// returns another IGlyphMetrics.
/// </summary>
internal interface IGlyphMetrics
{
    string GetGlyphName();

    IGlyphMetrics Scale(float factor);

    float GetAdvance();

    float Measure(int first, int second);

    float GetKerning(int first, int second);
}
