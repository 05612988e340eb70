/// <summary>
/// Maps between glyph codes, names, indices, widths and code points, with an optional charset or
/// base argument.
/// </summary>
internal interface IGlyphMap
{
	int GetGlyphWidth(uint Value);
	string GetGlyphName(uint wid, int chset);
	string GetGlyphName(uint wid);
	uint GetCodePoint(string src, int baseValue);
	int GetGlyphIndex(string src);
	uint GetCodePoint(string src);
}
