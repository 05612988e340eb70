/// <summary>
/// Attaches a mark glyph to an earlier glyph by anchor points. It looks up the mark in the mark
/// coverage, walks back over the glyphs that the lookup says to skip, looks up that glyph in the
/// base coverage, then shifts the mark by the difference between the two anchors. TrySubstitute
/// chooses between this path and TryMarkToMark, which also requires the earlier glyph to be classed
/// as a mark. Both paths share ApplyAttachment, which writes the offsets into the mark's glyph data
/// and moves the index past the mark on success.
/// </summary>
internal sealed class ContextualSubstitution : SubstitutionBase
{
    private LookupTables tables;
    private TableBase lookup;

    internal ContextualSubstitution(LookupTables tables, TableBase lookup)
    {
        this.tables = tables;
        this.lookup = lookup;
    }

    /// <summary>
    /// Returns false with index unchanged when the current glyph is not covered or no attachable
    /// glyph comes before it.
    /// </summary>
    public bool TrySubstitute(FontContext2 context, ref int index)
    {
        // A flags value of 6 routes to the mark-to-mark variant.
        if (lookup.GetFlags() == 6)
        {
            bool attached = this.TryMarkToMark(context, ref index);
            return attached;
        }

        int markCoverage = tables.GetMarkCoverage().GetCodeFor(context.GetCurrentItem().GetItem(index).GlyphId());
        if (markCoverage == -1)
        {
            return false;
        }

        int baseIndex = index;
        // Steps back at least once and keeps going while IsGlyphMatch holds; reaching index 0
        // first means there is no base. Example: index 3, with glyph 2 skipped and glyph 1 not,
        // gives baseIndex 1.
        do
        {
            if (baseIndex == 0)
            {
                return false;
            }

            baseIndex--;
        }
        while (GlyphLoader.IsGlyphMatch(context.GetCurrentItem().GetItem(baseIndex).GlyphId(), context.GetFont().TtfTables.GetGlyphClassTable(), lookup));

        int baseCoverage = tables.GetBaseCoverage().GetCodeFor(context.GetCurrentItem().GetItem(baseIndex).GlyphId());
        if (baseCoverage == -1)
        {
            return false;
        }

        bool result = this.ApplyAttachment(context, markCoverage, baseCoverage, ref index, baseIndex);
        return result;
    }

    /// <summary>
    /// Both anchors are turned into offsets by ComputeAnchorOffsets. Example: base offsets (500,
    /// 700) and mark offsets (20, -30) add 480 to LevelD and 730 to LevelE, which LineRenderer uses
    /// as drawing offsets for left-to-right runs.
    /// </summary>
    private bool ApplyAttachment(FontContext2 context, int markCoverage, int baseCoverage, ref int markIndex, int baseIndex)
    {
        RenderState markRecord = tables.GetMarkArray().GetMarkRecord(markCoverage);
        int markX;
        int markY;
        GlyphLoader.ComputeAnchorOffsets(markRecord.GetTarget(), context, out markX, out markY);
        // This check comes after the mark anchor is computed; an empty base array, or no anchor
        // for the mark record's index, leaves the glyph untouched.
        if (tables.GetBaseArray().IsEmpty())
        {
            return false;
        }

        FontHeader2 baseAnchor = tables.GetBaseArray().GetBaseRecord(baseCoverage).GetAnchor(markRecord.GetIndex());
        if (baseAnchor == null)
        {
            return false;
        }

        int baseX;
        int baseY;
        GlyphLoader.ComputeAnchorOffsets(baseAnchor, context, out baseX, out baseY);
        {
            MetricsHolder horizontal = context.GetCurrentItem().GetItem(markIndex).GlyphData();
            horizontal.SetLevelD(horizontal.GetLevelD() + (baseX - markX));
        }

        {
            MetricsHolder vertical = context.GetCurrentItem().GetItem(markIndex).GlyphData();
            vertical.SetLevelE(vertical.GetLevelE() + (baseY - markY));
        }

        // LevelF and LevelG are reset to zero before the placement link to the base is recorded.
        context.GetCurrentItem().GetItem(markIndex).GlyphData().SetLevelF(0);
        context.GetCurrentItem().GetItem(markIndex).GlyphData().SetLevelG(0);
        GlyphLoader.SetGlyphPlacement(context.GetCurrentItem(), markIndex, baseIndex, AlignmentMode.Mark);
        markIndex = markIndex + 1;
        return true;
    }

    private bool TryMarkToMark(FontContext2 context, ref int index)
    {
        int markCoverage = tables.GetMarkCoverage().GetCodeFor(context.GetCurrentItem().GetItem(index).GlyphId());
        if (markCoverage == -1)
        {
            return false;
        }

        int baseIndex = index;
        do
        {
            if (baseIndex == 0)
            {
                return false;
            }

            baseIndex--;
        }
        while (GlyphLoader.IsGlyphMatch(context.GetCurrentItem().GetItem(baseIndex).GlyphId(), context.GetFont().TtfTables.GetGlyphClassTable(), lookup));

        // The preceding glyph must be a Mark in the glyph class table; otherwise nothing is
        // attached.
        if (GlyphClassHelper.FromByte(context.GetFont().TtfTables.GetGlyphClassTable().GetPrimaryTable().GetGlyphIndex(context.GetCurrentItem().GetItem(baseIndex).GlyphId())) != GlyphClassHelper.GlyphClass.Mark)
        {
            return false;
        }

        int baseCoverage = tables.GetBaseCoverage().GetCodeFor(context.GetCurrentItem().GetItem(baseIndex).GlyphId());
        if (baseCoverage == -1)
        {
            return false;
        }

        bool result = this.ApplyAttachment(context, markCoverage, baseCoverage, ref index, baseIndex);
        return result;
    }
}
