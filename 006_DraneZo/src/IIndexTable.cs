/*
 * Maps glyphs to unsigned indexes and back, and swaps the entries at two indexes.
 */
#pragma warning disable 1591
internal interface IIndexTable
{
	uint GetIndexOf(Glyph2 glyph);
	void Swap(uint first, uint second);
	Glyph2 GetItem(uint index);
	Glyph2 GetEntry(uint index);
	Glyph2 GetEntryFrom(GlyphSource source, uint index);
}
