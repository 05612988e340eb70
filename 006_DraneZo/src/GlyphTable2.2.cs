/// <summary>
/// A font table that keeps code points and glyph data side by side in two public arrays.
/// </summary>
internal sealed class GlyphTable2 : FontTable
{
	public ushort[] CodePoints;

	public GlyphData[] Glyphs;
}
