/// <summary>
/// Applies cursive attachment to the glyph at index. If that glyph is not in the coverage header,
/// it returns false and leaves index unchanged. Otherwise it walks back past glyphs for which
/// ShouldApplyLookup returns true to find the previous glyph. If the previous glyph is also
/// covered, its entry has a secondary anchor and the current entry has a primary anchor, the two
/// glyphs are linked and the current glyph is offset by (exitX - entryX, entryY - exitY). Every
/// covered glyph advances index by one and returns true, linked or not.
/// </summary>
internal sealed class PlacementAdjuster : ITokenReader
{
	private EntryGroup groups;

	private RecordBase3 recordType;

	internal PlacementAdjuster(EntryGroup list, RecordBase3 type)
	{
		groups = list;
		recordType = type;
	}

	public bool TryRead(LayoutItem5 parser, ref int index)
	{
		int previous;
		PartitionRange current;
		int previousCoverage;
		PartitionRange prior;
		GlyphInfo value = parser.GetCurrentItem().GetAt(index).GetGlyphInfo();
		previous = groups.GetHeader().IndexOf(value);
		if (previous == -1)
		{
			return false;
		}
		current = groups.GetEntries()[previous];
		previous = index - 1;
		while (previous >= 0 && GlyphShaping.ShouldApplyLookup(parser.GetCurrentItem().GetAt(previous).GetGlyphInfo(), parser.GetSource().GetFace().GetGlyphClasses(), recordType))
		{
			previous--;
		}
		if (previous >= 0 && current.GetPrimary() != null)
		{
			previousCoverage = groups.GetHeader().IndexOf(parser.GetCurrentItem().GetAt(previous).GetGlyphInfo());
			if (previousCoverage != -1)
			{
				prior = groups.GetEntries()[previousCoverage];
				if (prior.GetSecondary() != null)
				{
					int exitX;
					int exitY;
					GlyphShaping.AdjustPlacement(prior.GetSecondary(), parser, out exitX, out exitY);
					int entryX;
					int entryY;
					GlyphShaping.AdjustPlacement(current.GetPrimary(), parser, out entryX, out entryY);
					GlyphShaping.SetGlyphAdjustment(parser.GetCurrentItem(), index, previous, LinkKind.Cursive);
					parser.GetCurrentItem()[index].GetPlacement().SetOffsetX(exitX - entryX);
					parser.GetCurrentItem()[index].GetPlacement().SetOffsetY(entryY - exitY);
					parser.GetCurrentItem()[index].GetPlacement().IsStandalone = false;
				}
			}
		}
		index++;
		return true;
	}
}
