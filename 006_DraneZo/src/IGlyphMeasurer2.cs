/// <summary>
/// Measures a run of glyphs given by start and length, fills a caller-supplied advances array and
/// returns the run's bounds through out parameters; the two overloads differ only in giving those
/// bounds as float or as int.
/// </summary>
internal interface IGlyphMeasurer2
{
	int GetGlyphCount();
	void MeasureGlyphs(int glyph, int start, int length, int size, int style, int flags, int direction, int[] advances, out float left, out float top, out float right, out float bottom);
	void MeasureGlyphs(int glyph, int start, int length, int size, int style, int flags, int direction, int[] advances, out int left, out int top, out int right, out int bottom);
}
