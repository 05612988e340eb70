/// <summary>
/// Holds one shared, static, read-only array of short values named GlyphWidths.
/// </summary>
internal static class FontTables
{
	public static readonly short[] GlyphWidths;
}
