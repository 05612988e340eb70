/*
 * Returns glyph IDs as a uint array and glyph names keyed by integer.
 */
using System.Collections.Generic;

internal interface IGlyphTable
{
	uint[] GetGlyphIds();

	IDictionary<int, string> GetGlyphNames();
}
