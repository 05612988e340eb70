/*
 * Replaces a run of glyphs starting at a given index with one substitute glyph. FindGroup looks up
 * the first glyph's code in the coverage, then tries each RepeatGroup of the matching item in
 * order, matching its pattern from index + 1. The first match wins. TryExpandRepeat builds the new
 * glyph with the group's replacement code and the original position, advance, offset, cluster and
 * level. It stores the consumed following nodes as components, removes their glyphs and moves the
 * index forward by one. It returns false, with the index unchanged, when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class RepeatGroupRewriter : ItemBase
{
    private readonly ItemCollection8 _collection;
    private readonly MatchComparer _comparer;
    internal RepeatGroupRewriter(ItemCollection8 collection, MatchComparer comparer)
    {
        _collection = collection;
        _comparer = comparer;
    }

    public bool TryExpandRepeat(GlyphRun3 run, ref int index)
    {
        bool skipped;
        RepeatGroup group = FindGroup(run, index, out skipped);
        if (group == null)
        {
            return false;
        }

        GlyphInfo5 glyph = run.GetGlyphs()[index];
        // With no skipped glyphs, the next GetLength() − 1 nodes are taken in one block: a group
        // of length 3 at index 4 takes nodes 5 and 6, removes glyphs 5 and 6, and leaves index at
        // 5.
        if (!skipped)
        {
            run.GetGlyphs()[index] = new GlyphInfo5(group.GetReplacement(), glyph.GetPosition(), glyph.GetAdvance(), glyph.GetOffset(),
                run.GetNodes().ToList().GetRange(index + 1, group.GetLength() - 1).ToList(), glyph.GetCluster(), glyph.GetLevel());
            run.GetGlyphs().RemoveRange(index + 1, group.GetLength() - 1);
            index = index + 1;
        }
        else
        {
            run.GetGlyphs()[index] = new GlyphInfo5(group.GetReplacement(), glyph.GetPosition(), glyph.GetAdvance(), glyph.GetOffset(), new List<ILayoutNode3>(), glyph.GetCluster(), glyph.GetLevel());
            int position = index + 1;
            for (int taken = 1; taken < group.GetLength(); taken++)
            {
                // Steps past glyphs that ShouldSkip excludes, leaving them in the run, so only
                // matched glyphs become components.
                while (ElementMatcher.ShouldSkip(run.GetGlyph(position).GetCode(), ((IStyleProperties) run.GetContext().GetStyle()).GetFont().GetCharacters(),
                           _comparer, _comparer.GetSkipFlags()))
                {
                    position++;
                }

                run.GetGlyphs()[index].GetComponents().AddRange(run.GetNodes().ToList().GetRange(position, 1));
                // position is not advanced after removal, because the following glyph shifts into
                // that slot.
                run.GetGlyphs().RemoveRange(position, 1);
            }

            index = index + 1;
        }

        return true;
    }

    private RepeatGroup FindGroup(GlyphRun3 run, int index, out bool skipped)
    {
        skipped = false;
        int coverageIndex = _collection.GetCoverage().IndexOf(run.GetGlyph(index).GetCode());
        if (coverageIndex == -1)
        {
            return null;
        }

        Item3 item = _collection[coverageIndex];
        bool rightToLeft = run.GetGlyph(index).IsRightToLeft();
        RepeatGroup[] groups = item.GetEntries();
        foreach (RepeatGroup group in groups)
        {
            // The direction flag is the inverse of the glyph's right-to-left flag.
            if (PatternMatcherBase.MatchTokensSkipping(run, index + 1, group.GetPattern(), !rightToLeft, true, _comparer,
                    _comparer.GetSkipFlags(), out skipped))
            {
                return group;
            }
        }

        return null;
    }
}
