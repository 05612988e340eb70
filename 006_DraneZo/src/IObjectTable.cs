/*
 * Glyph table contract: find a glyph's uint id, remap ids, get or look up glyphs by id, and
 * register a table spec under an id.
 */
using System.Runtime.CompilerServices;

internal interface IObjectTable

{

	public abstract uint FindId(GlyphInfo glyph);

	public abstract void Remap(uint oldId, uint newId);

	public abstract GlyphInfo GetGlyph(uint id);

	public abstract GlyphInfo Lookup(uint id);

	public abstract GlyphInfo Register(TableSpec table, uint id);
}
