/*
 * Looks up glyphs by index or position, and reports advances and snapped positions.
 */
using System;

internal interface IGlyphSource
{
	bool IsEmpty();

	GlyphData GetGlyph(int index);

	Tuple<int, GlyphData> FindGlyph(float position);

	float GetAdvance(int index);

	float Snap(float position);
}
