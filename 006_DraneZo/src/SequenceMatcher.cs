/*
 * Decides whether a glyph run matches at a position by checking three item lists from a
 * TagContainer. The secondary list is checked at the position and the primary list at position -
 * 1. The tertiary list is checked just past the secondary run, at position + secondary count. Only
 * when all three match does MatchRepeated run, with the secondary count and the tag array.
 */
using System.Collections.Generic;

internal sealed class SequenceMatcher : PatternMatcher3
{
    private readonly TagContainer tags;

    internal SequenceMatcher(TagContainer container, MessageBase message, BuildOptions options, IStyleResolver4 styleResolver)
        : base(message, options, styleResolver)
    {
        tags = container;
    }

    public override bool TryMatch(GlyphRunBuilder2 builder, ref int position)
    {
        // An empty secondary list never matches. It also defines the run length that later steps
        // rely on.
        if (tags.GetSecondaryItems().Count == 0)
        {
            return false;
        }

        if (!MatchSource(builder, position, new ItemList(tags.GetSecondaryItems()), true))
        {
            return false;
        }

        if (!MatchSource(builder, position - 1, new ItemList(tags.GetPrimaryItems()), false))
        {
            return false;
        }

        if (!MatchSource(builder, position + tags.GetSecondaryItems().Count, new ItemList(tags.GetTertiaryItems()), true))
        {
            return false;
        }

        return MatchRepeated(builder, ref position, tags.GetSecondaryItems().Count, tags.GetTagArray());
    }

    /// <summary>
    /// Adapts a RangeTable4 list to IMatchSource: a value is accepted at index i when the i-th
    /// table has an entry for it.
    /// </summary>
    private sealed class ItemList : IMatchSource
    {
        private readonly List<RangeTable4> items;

        public ItemList(List<RangeTable4> source)
        {
            items = source;
        }

        public int GetLength()
        {
            return items.Count;
        }

        public bool Accepts(int index, int value)
        {
            return items[index].HasEntry(value);
        }
    }
}
