/// <summary>
/// Matches a pair of glyphs and applies record values to them. TryMatchSequence checks the glyph at
/// index and skips the following glyphs that GlyphLoader.IsGlyphMatch accepts. It then looks up a
/// class for each glyph of the pair, and ApplyMatch applies the chosen CffGlyphData and moves index
/// forward.
/// </summary>
internal sealed class LigatureMatcher : SubstitutionBase
{
    private RangeIndexRecord record;

    private TableBase glyphTable;

    internal LigatureMatcher(RangeIndexRecord indexRecord, TableBase table)
    {
        record = indexRecord;
        glyphTable = table;
    }

    public bool TryMatchSequence(FontContext2 context, ref int index)
    {
        if (record.GetParentTable().GetCodeFor(context.GetCurrentItem().dlx(index).mhx()) == -1)
        {
            return false;
        }
        int i = index;
        do
        {
            i++;
            // Reaching dly() before finding a glyph that is not skipped means there is no second
            // glyph, so there is no match.
            if (i == context.GetCurrentItem().dly())
            {
                return false;
            }
        }
        while (GlyphLoader.IsGlyphMatch(context.GetCurrentItem().dlx(i).mhx(), context.GetFont().TtfTables.nkv(), glyphTable));
        int num = record.GetStartNode().dcd(context.GetCurrentItem().dlx(index).mhx());
        if (num == -1)
        {
            // The first glyph passed the parent table check, so a missing start-node class here is
            // an error. A missing class for the second glyph only rejects the match.
            throw new FontException2(string.Format(StringDecoder.GetString(1905189251), context.GetCurrentItem().dlx(index).mhx()));
        }
        int num2 = record.GetEndNode().dcd(context.GetCurrentItem().dlx(i).mhx());
        if (num2 == -1)
        {
            return false;
        }
        if (num >= record.GetLevelCount() || num2 >= record.GetEntryCount())
        {
            return false;
        }
        return ApplyMatch(context, ref index, num, num2, i);
    }

    private bool ApplyMatch(FontContext2 context, ref int index, int firstClass, int secondClass, int nextIndex)
    {
        bool result = false;
        CffGlyphData data = record.GetEntries()[firstClass].ick()[secondClass];
        if (record.GetMinIndex() != 0)
        {
            GlyphLoader.ApplyRecordFlags(data.drk(), context.GetCurrentItem().dlx(index).mhy(), context);
            if (!result)
            {
                result = true;
            }
        }
        if (record.GetMaxIndex() != 0)
        {
            GlyphLoader.ApplyRecordFlags(data.drl(), context.GetCurrentItem().dlx(nextIndex).mhy(), context);
            if (!result)
            {
                result = true;
            }
            // The index moves past the second glyph only when that glyph received values. For
            // example, index 2 with the pair ending at 4 becomes 5 here, or 4 when GetMaxIndex()
            // is 0.
            nextIndex++;
        }
        index = nextIndex;
        return result;
    }
}
