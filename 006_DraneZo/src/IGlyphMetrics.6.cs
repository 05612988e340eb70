/// <summary>
/// Exposes a glyph's character together with its width and height as floats.
/// </summary>
internal interface IGlyphMetrics
{
    float GetWidth();

    char GetCharacter();

    float GetHeight();
}
