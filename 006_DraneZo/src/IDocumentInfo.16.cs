/// <summary>
/// Describes a font: its family, style, full and PostScript names, and its metrics in integer
/// units, such as the bounding box, ascent, descent, line gap, stems and widths. It reports flags
/// for embedded, symbolic, fixed-pitch and subset fonts, and exposes the raw data, the source and
/// glyph lookups. The measuring methods take a font size along with text, a character or a glyph
/// id. GetEncoding selects an encoding by an embedded flag and an optional vertical flag.
/// </summary>
internal interface IDocumentInfo
{
	string GetName();

	string GetFamilyName();

	string GetStyleName();

	string GetFullName();

	string GetPostScriptName();

	GlyphRun GetGlyphRun();

	FontMetrics GetMetrics();

	int GetUnitsPerEm();

	FontStyleKind GetStyle();

	FontFormat GetFormat();

	int GetMinX();

	int GetMaxX();

	int GetMaxY();

	int GetMinY();

	int GetAscent();

	int GetDescent();

	int GetLineGap();

	int GetCapHeight();

	int GetXHeight();

	int GetStemV();

	int GetStemH();

	int GetAverageWidth();

	int GetMaxWidth();

	int GetMissingWidth();

	int GetFlags();

	int GetWeight();

	float GetItalicAngle();

	bool IsEmbedded();

	bool IsSymbolic();

	bool IsFixedPitch();

	IInputSource GetSource();

	bool IsSubset();

	byte[] GetData();

	short GetUnderlinePosition();

	short GetUnderlineThickness();

	short GetStrikeoutPosition();

	float MeasureString(string text, float fontSize);

	float MeasureString(string text, int startIndex, int length, float fontSize);

	float MeasureChar(char character, float fontSize);

	float MeasureGlyph(int glyphId, float fontSize);

	float Scale(float value, float fontSize);

	bool CanEncode(string text);

	IFontEncoding GetEncoding(bool embedded, bool vertical);

	IFontEncoding GetEncoding(bool embedded);

	GlyphInfo GetGlyph(int code);
}
