/// <summary>
/// Keeps one glyph's codes, kind, variant and float offsets on top of CharacterBase, which receives
/// the font, the glyph code and the three floats; the code field holds glyphCode a second time.
/// </summary>
internal sealed class GlyphMetrics:CharacterBase
{
	public int baseCode;
	public float offsetX;
	public float offsetY;
	public float scale;
	public int code;
	public int kind;
	public int variant;
	public GlyphMetrics(FontProgram font, float first, float second, float third, string name, int glyphCode, int glyphBaseCode, int glyphVariant, int glyphKind):base(font, glyphCode, first, second, third)
	{
		baseCode = glyphBaseCode;
		code = glyphCode;
		kind = glyphKind;
		// Kind 75 discards the variant argument, so kind 75 with variant 3 stores 0.
		if (glyphKind == 75)
		{
			glyphVariant = 0;
		}
		variant = glyphVariant;
	}
	public int GetCharCode()
	{
		return charCode;
	}
	public int GetBaseCode()
	{
		return baseCode;
	}
	public int GetKind()
	{
		return kind;
	}
	public int GetVariant()
	{
		return variant;
	}
}
