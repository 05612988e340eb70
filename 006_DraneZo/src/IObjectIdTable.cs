/// <summary>
/// Two-way table between glyphs and uint object ids, with set, find, and add-from-header
/// operations.
/// </summary>
internal interface IObjectIdTable
{
	uint GetObjectId(Glyph glyph);

	void SetEntry(uint objectId, uint value);

	Glyph GetGlyph(uint objectId);

	Glyph FindEntry(uint objectId);

	Glyph AddEntry(ObjectHeader header, uint objectId);
}
