/*
 * Font metric queries covering names, glyph names, the bounding box, per-glyph horizontal and
 * vertical measures, kerning between two glyphs, a widths array and a fixed-pitch test.
 */
using System.Collections.Generic;

internal interface IFontMetrics2
{
	string GetFontName();

	string GetFamilyName();

	List<string> GetGlyphNames();

	string GetPostScriptName();

	kxr GetBBox();

	int GetAdvanceWidth(int glyph);

	int GetLeftBearing(int glyph);

	int GetRightBearing(int glyph);

	int GetAscent(int glyph);

	int GetDescent(int glyph);

	int GetCapHeight(int glyph);

	int GetXHeight(int glyph);

	int GetKerning(int left, int right);

	int[] GetWidths();

	bool IsFixedPitch();

	/// <summary>
	/// The kerning table is a two-level dictionary of ints.
	/// </summary>
	Dictionary<int, Dictionary<int, int>> GetKerningTable();
}
