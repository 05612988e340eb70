/// <summary>
/// Declares a glyph's advance, character and kerning.
/// </summary>
internal interface IGlyphInfo
{
    float GetAdvance();
    char GetCharacter();
    float GetKerning();
}
