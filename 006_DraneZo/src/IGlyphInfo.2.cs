/*
 * COM-visible glyph contract giving charset, width array, ascent, bounds and a formatted name.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal interface IGlyphInfo
{
	buo GetCharset();

	float[] GetWidths();

	float GetAscent();

	iuj GetBounds();

	string FormatName(bool includeStyle, bool includeSubset, int index);
}
