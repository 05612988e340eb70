/// <summary>
/// Supplies a glyph specification and the glyph source it belongs with.
/// </summary>
internal interface IResourceSource
{
	GlyphSpec GetGlyph();
	GlyphSource GetSource();
}
