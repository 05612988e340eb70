/*
 * Applies a contextual lookup at one glyph position. The glyph must be in the lookup list's
 * primary set, and its class from the secondary table picks a group of coverage tables. The first
 * table whose sequence matches the following glyphs supplies ranges, and each range's lookup is
 * fetched through the glyph resolver and run at its offset from the current position.
 */
using System.Text;

internal sealed class ContextLookupApplier : SubstitutionBase
{
    private LookupList lookupList;
    private TableBase table;
    private GlyphResolver glyphResolver;
    private CMapTable cmapTable;
    internal ContextLookupApplier(LookupList lookupList, TableBase table, CMapTable cmapTable, GlyphResolver glyphResolver)
    {
        this.lookupList = lookupList;
        this.table = table;
        this.glyphResolver = glyphResolver;
        this.cmapTable = cmapTable;
    }

    /// <summary>
    /// Returns false, with position unchanged, when the glyph is not covered, no sequence matches
    /// or a lookup cannot be resolved. In the last case, lookups from earlier ranges have already
    /// been applied.
    /// </summary>
    public bool TryApply(FontContext2 context, ref int position)
    {
        if(!lookupList.GetPrimary().ContainsGlyph(context.GetCurrentItem().GetItem(position).GetGlyphId()))
        {
            return false;
        }

        ChainedLookup lookup;
        CoverageTable coverage;
        int lookupPosition;

        int classIndex = lookupList.GetSecondary().GetGlyphIndex(context.GetCurrentItem().GetItem(position).GetGlyphId());

        coverage = FindCoverage(context, position, classIndex);
        if(coverage == null)
        {
            return false;
        }

        bool groupBegin = false;
        for (int line = 0; line < coverage.GetRangeCount(); line++)
        {
            if (groupBegin)
            {
                lookupPosition = position - coverage.GetRange(line).GetSequenceIndex();
                if(lookupPosition < 0)
                {
                    throw new FontException2(string.Format(StringDecoder.GetString(1905189543), line, lookupList.GetLabel()));
                }
            }
            else
            {
                // Each range targets the glyph at its sequence index after the current one. A
                // target past the item count throws.
                lookupPosition = position + coverage.GetRange(line).GetSequenceIndex();
                if (lookupPosition > context.GetCurrentItem().GetCount())
                {
                    throw new FontException2(string.Format(StringDecoder.GetString(1905189543), line, lookupList.GetLabel()));
                }
            }

            lookup = glyphResolver.GetLookup(cmapTable, coverage.GetRange(line).GetLookupIndex());
            if (lookup == null)
            {
                return false;
            }

            // The third argument bounds the lookup to the matched run, which ends glyph count
            // places past the current position.
            lookup.Apply(context, ref lookupPosition, position + coverage.GetGlyphCount());
        }

        if(!groupBegin)
        {
            // Moves position onto the last glyph of the matched run: from 5 with a glyph count of
            // 3, it becomes 7.
            position = position + (coverage.GetGlyphCount() - 1);
        }

        return true;

    }

    private CoverageTable FindCoverage(FontContext2 context, int position, int classIndex)
    {
        RecordList<CoverageTable> groupTable = lookupList[classIndex];
        if (groupTable == null)
        {
            return null;
        }

        bool actionPattern = false;
        // Tables are tried in stored order and the first match wins, so their order sets priority.
        // Matching starts at the glyph after position.
        foreach (CoverageTable item in groupTable.ToArray())
        { 
            if (GlyphMatcher.MatchesSequence(context, position + 1, item.ToIndexArray(), lookupList.GetSecondary(), !actionPattern))
            {
                return item;
            }
        }

        return null;
    }
}
