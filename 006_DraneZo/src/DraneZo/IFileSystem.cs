/*
 * Exposes a FontDirectory root, Glyph entries with lookup by string, and per-glyph metrics.
 */
namespace DraneZo
{
	internal interface IFileSystem
	{
		FontDirectory Root();

		Glyph[] Entries();

		Glyph[] FindEntries(string p0);

		GlyphMetrics GetMetrics(Glyph p0);
	}
}
