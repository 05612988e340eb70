using System.Collections.Generic;

/// <summary>
/// The three MapGlyphs overloads take two Measurement arrays, two uint arrays or two uint-keyed
/// Measurement dictionaries, each with a string.
/// </summary>
internal interface IGlyphMapper
{
	Type3Glyph MapGlyphs(Measurement[] A_0, Measurement[] A_1, string A_2);

	Type3Glyph MapGlyphs(uint[] A_0, uint[] A_1, string A_2);

	Type3Glyph MapGlyphs(IDictionary<uint, Measurement> A_0, IDictionary<uint, Measurement> A_1, string A_2);
}
