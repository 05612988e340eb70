using System.Collections.Generic;

internal interface IDiffEngine
{
	/// <summary>
	/// Three overloads compare glyph arrays, raw uint arrays or keyed glyph maps, each under a
	/// name.
	/// </summary>
	QuavaLioptions Compare(GlyphInfo[] left, GlyphInfo[] right, string name);

	QuavaLioptions Compare(uint[] left, uint[] right, string name);

	QuavaLioptions Compare(IDictionary<uint, GlyphInfo> left, IDictionary<uint, GlyphInfo> right, string name);
}
