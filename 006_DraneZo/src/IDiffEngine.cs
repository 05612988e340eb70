/*
 * Compares left and right inputs under a name and returns ConvertOptions; the overloads accept
 * GlyphInfo arrays, uint arrays or uint-keyed GlyphInfo dictionaries.
 */
using System.Collections.Generic;

internal interface IDiffEngine
{
	ConvertOptions Compare(GlyphInfo[] left, GlyphInfo[] right, string name);

	ConvertOptions Compare(uint[] left, uint[] right, string name);

	ConvertOptions Compare(IDictionary<uint, GlyphInfo> left, IDictionary<uint, GlyphInfo> right, string name);
}
