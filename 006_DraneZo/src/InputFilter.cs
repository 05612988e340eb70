/// <summary>
/// Builds a CharacterMap4 over the text font's encoding. It passes that map each plain character,
/// and each run character whose key has no glyph entry. GetWriter then hands the map out.
/// </summary>
internal sealed class InputFilter : TextRunProcessor
{
	private readonly CharacterMap4 characterMap;

	public InputFilter(TextElement store)
		: base(store)
	{
		characterMap = new CharacterMap4(store.GetFont().GetEncoding(), false);
	}

	protected override void ProcessRun(int manualIndex, int key)
	{
		// A missing run entry and an entry without a glyph are treated alike: both fall back to
		// the raw character.
		GlyphInfo2 glyph = GetRuns().Find(key);
		if (glyph == null || glyph.GetGlyph() == null)
		{
			characterMap.GetGlyphIndex(GetText()[manualIndex]);
		}
	}

	protected override void ProcessPlainCharacter(int manualIndex)
	{
		characterMap.GetGlyphIndex(GetText()[manualIndex]);
	}

	public CharacterMap4 GetWriter()
	{
		return characterMap;
	}
}
