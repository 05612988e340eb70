/*
 * Maps uint glyph ids to names, code lists and indexes, and maps code lists or ids back to glyphs
 * or Unicode values. Setters accept a code as int, uint, char, long, list or array, and AddMapping
 * takes an int or an int list.
 */
using System.Collections.Generic;

internal interface IGlyphMap : IIdentifierMap
{
	string GetName(uint glyph);

	List<int> GetCodes(uint glyph);

	int GetIndex(uint glyph);

	uint GetGlyph(List<int> codes);

	uint GetGlyphById(int id);

	List<uint> GetUnicodes(List<int> codes);

	List<uint> GetUnicodesById(int id);

	void SetMapping(uint glyph, int code);

	void SetMappingUnsigned(uint glyph, uint code);

	void SetMappingChar(uint glyph, char code);

	void SetMappingLong(uint glyph, long code);

	void SetMappingList(uint glyph, List<int> codes);

	void SetMappingArray(uint glyph, int[] codes);

	void AddMapping(uint glyph, int code);

	void AddMappingList(uint glyph, List<int> codes);
}
