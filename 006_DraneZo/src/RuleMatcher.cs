/*
 * Performs one rule-based merge of a run of glyphs in a layout item into a single element, and
 * re-links the mark glyphs that sit inside or right after that run. TryRead asks FindRule for the
 * first rule in the layer of the glyph at the index whose component values match the next glyphs,
 * skipping glyphs that ShouldApplyLookup filters out. It then overwrites the starting element,
 * attaches each mark to it with a component number, and removes the other matched elements. All
 * work is done in place on item.GetCurrentItem().
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class RuleMatcher : ITokenReader
{
    private LayerCollection _layers;

    private RecordBase3 _record;

    internal RuleMatcher(LayerCollection layers, RecordBase3 record)
    {
        _layers = layers;
        _record = record;
    }

    /// <summary>
    /// Returns false and leaves the item untouched when no rule matches; otherwise index stays at
    /// the merged element.
    /// </summary>
    public bool TryRead(LayoutItem5 item, ref int index)
    {
        List<int> positions;
        ShortListRecord2 rule = FindRule(item, index, out positions);
        if (rule == null)
        {
            return false;
        }

        int count = positions.Count;
        int target = index;
        // An id is drawn only after a match, so failed attempts consume none.
        uint id = item.GetMetrics().GetNextId();

        ElementState3 state = new ElementState3(rule.GetHeader());
        // The merged element takes the smallest nesting level among all matched elements.
        state.nestingLevel = GetMinimumNesting(item, positions);
        // positions[0] equals index, so the first matched element is replaced rather than removed.
        item.GetCurrentItem()[target] = state;
        item.GetCurrentItem()[target].linkTarget = new SpanInfo2 { Start = id, End = 0u, ComponentCount = (uint)count };

        // Each mark between two matched parts is tagged with the part it follows. For positions
        // [3,5,7], a mark at 4 gets component 1 and a mark at 6 gets component 2.
        for (int component = 0; component < count - 1; component++)
        {
            int from = positions[component];
            int to = positions[component + 1];
            for (int position = from + 1; position < to; position++)
            {
                if (GlyphShaping.IsMarkAt(item, position))
                {
                    AttachMark(item, position, id, component + 1, target);
                }
            }
        }

        // Marks directly after the last part, up to the next non-mark glyph, are handled separately.
        for (int position = positions[count - 1] + 1; position < item.GetCurrentItem().GetCount(); position++)
        {
            if (GlyphShaping.IsMarkAt(item, position))
            {
                AttachTrailingMark(item, position, id, count, target);
            }
            else
            {
                break;
            }
        }

        // Removal runs from the highest position down and stops before positions[0]. Removing 7
        // before 5 keeps 5 pointing at the right element, and target stays valid because it is the
        // smallest position.
        for (int i = positions.Count - 1; i > 0; i--)
        {
            item.GetCurrentItem().RemoveAt(positions[i]);
        }

        return true;
    }

    /// <summary>
    /// An existing nonzero End is capped by the new component rather than replaced. For example,
    /// End 2 with component 1 gives 1, and End 1 with component 3 stays 1.
    /// </summary>
    private void AttachMark(LayoutItem5 item, int index, uint id, int component, int target)
    {
        int position;
        if (item.GetCurrentItem()[index].linkTarget != null && item.GetCurrentItem()[index].linkTarget.End != 0u)
        {
            position = (int)Math.Min(item.GetCurrentItem()[index].linkTarget.End, component);
        }
        else
        {
            position = component;
        }

        // This sets the mark's linkTarget to point at target before the fields below are
        // overwritten.
        GlyphShaping.SetGlyphAdjustment(item.GetCurrentItem(), index, target, LinkKind.Ligature);
        item.GetCurrentItem()[index].linkTarget.Start = id;
        item.GetCurrentItem()[index].linkTarget.ComponentCount = 0u;
        item.GetCurrentItem()[index].linkTarget.End = (uint)position;
    }

    /// <summary>
    /// The component number is set to count only when the mark has none yet, so a trailing mark
    /// keeps an earlier nonzero End.
    /// </summary>
    private void AttachTrailingMark(LayoutItem5 item, int index, uint id, int count, int target)
    {
        GlyphShaping.SetGlyphAdjustment(item.GetCurrentItem(), index, target, LinkKind.Ligature);
        item.GetCurrentItem()[index].linkTarget.Start = id;
        if (item.GetCurrentItem()[index].linkTarget.End == 0u)
        {
            item.GetCurrentItem()[index].linkTarget.End = (uint)count;
        }
    }

    /// <summary>
    /// Returns null with positions null when the starting glyph's owner is not in the layer list or
    /// no rule matches. Rules are tried in order on a copy, and the first full match wins.
    /// </summary>
    private ShortListRecord2 FindRule(LayoutItem5 item, int index, out List<int> positions)
    {
        positions = null;
        int layerIndex = _layers.GetLayer().IndexOf(item.GetCurrentItem().GetItem(index).GetOwner());
        if (layerIndex == -1)
        {
            return null;
        }

        int first = index;
        ItemList12 rules = _layers[layerIndex];
        foreach (ShortListRecord2 rule in rules.CopyItems())
        {
            var matched = new List<int>();
            matched.Add(first);
            bool success = true;
            int position = index + 1;
            for (int k = 0; k < rule.GetValues().Length; k++)
            {
                // Glyphs for which ShouldApplyLookup is true are stepped over and are not recorded
                // in positions.
                while (position < item.GetCurrentItem().GetCount()
                    && GlyphShaping.ShouldApplyLookup(item.GetCurrentItem().GetItem(position).GetOwner(), item.GetSource().GetDefinition().GetClassDefinition(), _record))
                {
                    position++;
                }

                // Running past the end of the item before all rule values are matched fails this
                // rule only, and the next rule is tried.
                if (position >= item.GetCurrentItem().GetCount())
                {
                    success = false;
                    break;
                }

                GlyphInfo expected = new SymbolKey(rule.GetValues()[k]);
                if (!Equals(item.GetCurrentItem().GetItem(position).GetOwner(), expected))
                {
                    success = false;
                    break;
                }

                matched.Add(position);
                position++;
            }

            if (success)
            {
                positions = matched;
                return rule;
            }
        }

        return null;
    }

    /// <summary>
    /// Min cannot throw on an empty sequence here, because positions always holds at least the
    /// starting index.
    /// </summary>
    private int GetMinimumNesting(LayoutItem5 item, List<int> positions)
    {
        IEnumerable<ElementState3> states = positions.Select(p => item.GetCurrentItem()[p]);
        return states.Min(state => state.nestingLevel);
    }
}
