/// <summary>
/// Lays a GlyphRun out into DocumentEntry items, optionally within a given size.
/// </summary>
internal interface IGlyphLayout
{
    DocumentEntry[] Layout(GlyphRun run);
    DocumentEntry[] Layout(GlyphRun run, System.Drawing.SizeF size);
}
