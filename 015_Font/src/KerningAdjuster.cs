/*
 * Attaches a mark glyph to the base glyph before it. The current glyph must be in the mark
 * coverage, and the search walks backward past glyphs that GlyphLoader.IsGlyphMatch accepts. The
 * glyph it stops on must be in the base coverage. ApplyAnchor then picks the base anchor for the
 * mark's class, offsets the mark's metrics by the difference between the anchors and moves past
 * the mark.
 */
using Aspose.Font;
using System;

internal sealed class KerningAdjuster : SubstitutionBase
{
	private FontCollection positioning;

	private TableBase glyphTables;

	internal KerningAdjuster(FontCollection positioningState, TableBase tables)
	{
		positioning = positioningState;
		glyphTables = tables;
	}

	public bool TryAdjust(FontContext2 contextualSubstitutionState, ref int glyphIndex)
	{
		int num = positioning.GetMarkCoverage().GetCoverageIndex(contextualSubstitutionState.GetCurrentItem().GetItem(glyphIndex).GetGlyphId());
		// A result of -1 means the glyph is not a covered mark, and nothing is changed.
		if (num == -1)
		{
			return false;
		}
		int num2 = glyphIndex;
		// The search steps left while the match check holds; if glyphIndex is 0, or the walk
		// reaches index 0, there is no base and the method fails.
		do
		{
			if (num2 == 0)
			{
				return false;
			}
			num2--;
		}
		while (GlyphLoader.IsGlyphMatch(contextualSubstitutionState.GetCurrentItem().GetItem(num2).GetGlyphId(), contextualSubstitutionState.GetFont().TtfTables.GetGlyphDefinitionTable(), glyphTables));
		int num3 = positioning.GetBaseCoverage().GetCoverageIndex(contextualSubstitutionState.GetCurrentItem().GetItem(num2).GetGlyphId());
		if (num3 == -1)
		{
			return false;
		}
		// glyphIndex moves forward only when ApplyAnchor succeeds.
		return ApplyAnchor(contextualSubstitutionState, num, num3, ref glyphIndex, num2);
	}

	private bool ApplyAnchor(FontContext2 contextualSubstitutionState, int coverageIndex, int subtableIndex, ref int glyphIndex, int previousGlyphIndex)
	{
		ItemTable baseRecords = positioning.GetBaseArray().GetRecord(subtableIndex);
		int num = baseRecords.GetItems().Length;
		// A base with no component records cannot be positioned.
		if (num == 0)
		{
			return false;
		}
		// Uses the last record unless both glyphs share a ligature ID and the mark's component
		// index is nonzero; then it uses that index, capped at the count, minus 1. With 3 records,
		// index 2 picks record 1 and index 5 picks record 2.
		int num2 = (contextualSubstitutionState.GetCurrentItem()[glyphIndex].LigatureInfo == null || contextualSubstitutionState.GetCurrentItem()[previousGlyphIndex].LigatureInfo == null || contextualSubstitutionState.GetCurrentItem()[glyphIndex].LigatureInfo.LigatureId != contextualSubstitutionState.GetCurrentItem()[previousGlyphIndex].LigatureInfo.LigatureId || contextualSubstitutionState.GetCurrentItem()[glyphIndex].LigatureInfo.ComponentIndex == 0) ? (num - 1) : ((int)Math.Min((long)contextualSubstitutionState.GetCurrentItem()[glyphIndex].LigatureInfo.ComponentIndex, (long)num) - 1);
		RenderState markRecord = positioning.GetMarkArray().GetRecord(coverageIndex);
		FontHeader2 baseAnchor = baseRecords.GetItems()[num2].GetAnchor(markRecord.GetIndex());
		// No anchor for the mark's class leaves the glyph unpositioned.
		if (baseAnchor == null)
		{
			return false;
		}
		GlyphLoader.ComputeAnchorOffsets(markRecord.GetTarget(), contextualSubstitutionState, out var point, out var point2);
		GlyphLoader.ComputeAnchorOffsets(baseAnchor, contextualSubstitutionState, out var point3, out var point4);
		MetricsHolder metrics = contextualSubstitutionState.GetCurrentItem()[glyphIndex].GetMetrics();
		// Each axis is moved by the base anchor offset minus the mark anchor offset; a base at 300
		// and a mark at 100 add 200.
		metrics.SetLevelD(metrics.GetLevelD() + (point3 - point));
		MetricsHolder metrics2 = contextualSubstitutionState.GetCurrentItem()[glyphIndex].GetMetrics();
		metrics2.SetLevelE(metrics2.GetLevelE() + (point4 - point2));
		// Moves past the mark so the caller continues with the next glyph.
		glyphIndex++;
		return true;
	}
}
