/// <summary>
/// A substitution step that allows substitution only for glyphs that GlyphHelper.IsMissingOrBlank
/// reports as missing or blank.
/// </summary>
internal sealed class TagMatchRule : GlyphSubstitutionStep
{
    protected override bool CanSubstitute(GlyphInfo glyph, FontCharacterKey key, StreamSource5 source, OpenTypeFont font)
    {
        return GlyphHelper.IsMissingOrBlank(glyph);
    }
}
