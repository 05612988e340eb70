/// <summary>
/// Read-only view of one font: its name strings, name table, Panose data, units per em, header and
/// table set, sixteen integer metrics numbered 1 to 16, ascent ratio, bold, italic and monospaced
/// flags, embeddability and raw bytes. The weight is a short, and the minimum and maximum weights
/// are nullable shorts, so a font may report no range. Width measurement takes a float size
/// together with a whole string, a start and length slice of one, or a single char. Glyph spacing
/// and glyph lookup work by integer index, and kerning takes two floats.
/// </summary>
internal interface IFontMetrics
{
	string GetFamilyName();

	string GetStyleName();

	string GetFullName();

	string GetPostScriptName();

	string GetVersion();

	vyy GetNameTable();

	fgt GetPanose();

	int GetUnitsPerEm();

	uis GetHeader();

	ybc GetTables();

	int GetMetric1();

	int GetMetric2();

	int GetMetric3();

	int GetMetric4();

	int GetMetric5();

	int GetMetric6();

	int GetMetric7();

	int GetMetric8();

	int GetMetric9();

	int GetMetric10();

	int GetMetric11();

	int GetMetric12();

	int GetMetric13();

	int GetMetric14();

	int GetMetric15();

	int GetMetric16();

	float GetAscentRatio();

	bool IsBold();

	bool IsItalic();

	bool IsMonospaced();

	IStreamSource4 GetSource();

	bool IsEmbeddable();

	byte[] GetData();

	short GetWeight();

	short? GetMinWeight();

	short? GetMaxWeight();

	float MeasureString(string text, float size);

	float MeasureString(string text, int start, int length, float size);

	float MeasureChar(char character, float size);

	float GetGlyphSpacing(int glyph, float size);

	float GetKerning(float first, float second);

	bool HasGlyph(string text);

	uae GetStyleFlags(bool bold, bool italic);

	uae GetStyleFlags(bool bold);

	IFontApplier GetGlyph(int index);
}
