/// <summary>
/// Font description contract grouping name strings, integer box and vertical metrics, style flags,
/// embedded font data and glyph measurement. Advances come from whole strings, substrings given a
/// start and length, single characters or glyph indices, each taking a font size. Glyph codes come
/// as a plain short and two nullable shorts, so callers must handle an absent value. CreateKerning
/// has an overload without the cache flag.
/// </summary>
internal interface IFontMetrics
{
	string GetFontName();
	string GetLocale();
	string GetVersion();
	string GetFamilyName();
	string GetFullName();
	IRecordList GetOrigin();
	FontStyle3 GetBounds();
	int GetLeft();
	Binding GetTransform();
	FontWeight2 GetEncoding();
	int GetTop();
	int GetRight();
	int GetBottom();
	int GetMinX();
	int GetMinY();
	int GetMaxX();
	int GetMaxY();
	int GetWeight();
	int GetAscent();
	int GetDescent();
	int GetLineGap();
	int GetCapHeight();
	int GetXHeight();
	int GetStemV();
	int GetStemH();
	int GetFlags();
	float GetItalicAngle();
	bool IsFixedPitch();
	bool IsSerif();
	bool IsSymbolic();
	IPayloadSource GetFontFile();
	bool HasEmbeddedData();
	byte[] GetFontData();
	short GetGlyphCode();
	short? GetOptionalGlyphCode();
	short? GetFallbackGlyphCode();
	float GetAdvance(string text, float fontSize);
	float GetAdvance(string text, int start, int length, float fontSize);
	float GetCharAdvance(char character, float fontSize);
	float GetIndexAdvance(int glyphIndex, float fontSize);
	float GetScaledAdvance(float width, float fontSize);
	bool HasGlyph(string text);
	ICodeTable CreateKerning(bool horizontal, bool useCache);
	ICodeTable CreateKerning(bool horizontal);
	IShapeDrawer GetGlyphPath(int glyphIndex);
}
