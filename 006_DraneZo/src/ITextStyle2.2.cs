/// <summary>
/// Describes a font's names, style flags and metrics, and measures text with it. Most metrics are
/// ints, but the italic angle is a float and the width and family classes are nullable shorts. Each
/// measuring method takes a float along with the string, char or glyph index, and one overload
/// measures a range given by two ints. The font also supplies its stream, raw bytes, resource
/// tables and style appliers.
/// </summary>
internal interface ITextStyle2
{
	string GetFontName();

	string GetFamilyName();

	string GetStyleName();

	string GetFullName();

	string GetPostScriptName();

	IItemCollection2 GetItems();

	FontStyle2 GetFontStyle();

	int GetWeight();

	idb GetMetrics();

	jln GetEncoding();

	int GetUnitsPerEm();

	int GetAscent();

	int GetDescent();

	int GetLineGap();

	int GetCapHeight();

	int GetXHeight();

	int GetUnderlinePosition();

	int GetUnderlineThickness();

	int GetStrikeoutPosition();

	int GetStrikeoutSize();

	int GetSubscriptSize();

	int GetSuperscriptSize();

	int GetBoundsLeft();

	int GetBoundsTop();

	int GetBoundsRight();

	int GetBoundsBottom();

	float GetItalicAngle();

	bool IsBold();

	bool IsItalic();

	bool IsFixedPitch();

	IStreamSource2 GetFontStream();

	bool IsEmbedded();

	byte[] GetFontData();

	short GetFlags();

	short? GetWidthClass();

	short? GetFamilyClass();

	float MeasureString(string p0, float p1);

	float MeasureString(string p0, int p1, int p2, float p3);

	float MeasureChar(char p0, float p1);

	float MeasureGlyph(int p0, float p1);

	float GetLineSpacing(float p0, float p1);

	bool HasGlyphs(string p0);

	IResourceTable GetTable(bool p0, bool p1);

	IResourceTable GetTable(bool p0);

	IStyleApplier2 GetStyleApplier(int p0);
}
