/// <summary>
/// Per-glyph data: character, position, glyph data, advance, index and code.
/// </summary>
internal interface IGlyphInfo2
{
	char GetCharacter();
	ynj GetPosition();
	yib GetGlyphData();
	double GetAdvance();
	int GetIndex();
	int GetCode();
}
