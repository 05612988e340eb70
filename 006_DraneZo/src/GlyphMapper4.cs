/// <summary>
/// Maps a character code to a font glyph index, wrapped in a Version2 node. Each Unicode range of
/// the font's cmap table is tried in order through the first subtable returned for it. The first
/// nonzero index wins; otherwise the index is 0.
/// </summary>
internal sealed class GlyphMapper4 : PathBuilderBase
{
	public override bool SupportsUnicode()
	{
		return true;
	}

	public override Glyph CreateNode(int code)
	{
		uint glyphIndex = 0u;
		CmapSubtable.UnicodeRange[] ranges = documentContext.GetFont().GetCmapTable().GetUnicodeRanges();
		if (ranges.Length != 0)
		{
			glyphIndex = FindGlyphIndex(ranges, (char)code);
		}
		return new Version2(glyphIndex);
	}

	private uint FindGlyphIndex(CmapSubtable.UnicodeRange[] ranges, char character)
	{
		uint glyphIndex = 0u;
		foreach (CmapSubtable.UnicodeRange range in ranges)
		{
			glyphIndex = documentContext.GetFont().GetCmapTable().GetSubtables(range.GetStart(), range.GetEnd())[0].GetGlyphIndex(character);
			if (glyphIndex != 0)
			{
				return glyphIndex;
			}
		}
		return glyphIndex;
	}
}
