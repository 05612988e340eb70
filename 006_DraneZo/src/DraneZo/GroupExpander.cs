/*
 * Folds a run of glyphs into one chunk header when the glyphs after a position match a known
 * record pattern. FindRecord looks up the entry list for the glyph's depth and tries each record's
 * values in order; the first match wins. TryMatch then replaces the glyph at the position with a
 * header carrying the record id, moves the absorbed glyphs into its entries and removes them from
 * the run. When no record matches, the run and the position are left unchanged.
 */
using System.Linq;

namespace DraneZo
{
    internal sealed class GroupExpander : IBoundsCheck
    {
        private readonly GroupNode2 groupNode;
        private readonly MessageBase message;

        internal GroupExpander(GroupNode2 groupNode, MessageBase message)
        {
            this.groupNode = groupNode;
            this.message = message;
        }

        public bool TryMatch(GlyphRunBuilder2 glyphRun, ref int position)
        {
            ArrayRecord2 record = this.FindRecord(glyphRun, position, out bool flag);
            if (record == null)
                return false;
            ChunkHeader header = glyphRun.GetGlyphs()[position];
            // The out flag comes from the matching record's MatchWithOptions call. When it is
            // false, the count-1 glyphs directly after the position are absorbed. For example, a
            // count of 3 at position 5 takes glyphs 6 and 7.
            if (!flag)
            {
                // Copies the range before RemoveRange deletes it; reversing the two steps would
                // lose the absorbed glyphs.
                glyphRun.GetGlyphs()[position] = new ChunkHeader(record.GetId(), header.GetFormat(), header.GetMarker(), header.GetTag(), glyphRun.ToGlyphData().ToList<ILayoutNode>().GetRange(position + 1, record.GetCount() - 1).ToList<ILayoutNode>(), header.GetIndex(), header.GetCount());
                glyphRun.GetGlyphs().RemoveRange(position + 1, record.GetCount() - 1);
                // Only the new header is stepped over, because the absorbed glyphs are already
                // gone from the run.
                ++position;
            }
            else
            {
                glyphRun.GetGlyphs()[position] = new ChunkHeader(record.GetId(), header.GetFormat(), header.GetMarker(), header.GetTag(), new System.Collections.Generic.List<ILayoutNode>(), header.GetIndex(), header.GetCount());
                int index = position + 1;
                // This loop runs count-2 times, so a count of 4 absorbs two glyphs.
                for (int index1 = 1; index1 < record.GetCount() - 1; ++index1)
                {
                    // Glyphs for which IsFieldMatch holds are skipped and stay in the run. Because
                    // index is never reset, each pick continues after them. Removing at index
                    // shifts later glyphs down onto it.
                    while (ValueMath.IsFieldMatch(glyphRun.GetGlyph(index).GetDepth(), ((IDocumentStyle)(object)glyphRun.GetFontSource().__n444f0041078b55c190e3d52c()).Host().eibx(), this.message, this.message.GetHeader()))
                        ++index;
                    glyphRun.GetGlyphs()[position].GetEntries().AddRange(glyphRun.ToGlyphData().ToList<ILayoutNode>().GetRange(index, 1));
                    glyphRun.GetGlyphs().RemoveRange(index, 1);
                }

                ++position;
            }

            return true;
        }

        private ArrayRecord2 FindRecord(GlyphRunBuilder2 glyphRun, int position, out bool matched)
        {
            matched = false;
            // A result of -1 means the parent knows no entry for this depth, so no record is
            // tried.
            int entryIndex = this.groupNode.GetParent().fzao(glyphRun.GetGlyph(position).GetDepth());
            if (entryIndex == -1)
                return null;
            EntryList3 entryList = this.groupNode[entryIndex];
            bool flag = glyphRun.GetGlyph(position).HasMarkerCode();
            ArrayRecord2[] records = entryList.ToItemArray();
            foreach (ArrayRecord2 record in records)
            {
                // Each attempt overwrites matched. It is only meaningful when a record is
                // returned.
                if (PatternMatcher3.MatchWithOptions(glyphRun, position + 1, record.GetValues(), !flag, true, this.message, this.message.GetHeader(), out matched))
                    return record;
            }

            return null;
        }
    }
}
