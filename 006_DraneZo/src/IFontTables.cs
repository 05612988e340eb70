/*
 * Get and set pairs for a list of glyph runs and a list of kerning pairs.
 */
using System.Collections.Generic;

internal interface IFontTables
{
	List<GlyphRun> GetGlyphRuns();

	void SetGlyphRuns(List<GlyphRun> runs);

	List<KerningPair> GetKerningPairs();

	void SetKerningPairs(List<KerningPair> pairs);
}
