/*
 * Matches the glyph at a position against class-based contextual rules. TryRead checks that the
 * rule set's header lists the glyph, classifies it with the left-margin class table, and asks
 * FindMatchingRule for a rule. MatchSequence then runs on the chosen rule's pairs.
 */
using System;

internal class ContextualPatternMatcher : PatternMatcher {
    protected ItemCollection14 rules;

    internal ContextualPatternMatcher(ItemCollection14 ruleSet, RecordBase3 record, FontTableKind tableKind, IFeatureLookup featureLookup) : base(record, tableKind, featureLookup) {
        rules = ruleSet;
    }

    public override Boolean TryRead(LayoutItem5 item, ref Int32 position) {
        // IndexOf yields -1 when the header does not list the glyph, so no rule of this set can
        // apply.
        var num = rules.GetHeader().IndexOf(item.GetCurrentItem().GetItem(position).GetGlyphId());
        if (num == -1) {
            return false;
        }

        var glyphClass = rules.GetLeftMargin().GetClass(item.GetCurrentItem().GetItem(position).GetGlyphId());
        var rule = FindMatchingRule(item, position, glyphClass);

        if (rule == null) {
            return false;
        }

        return MatchSequence(item, ref position, rule.GetExtraIndexCount(), rule.GetPairs());
    }

    protected IndexTable FindMatchingRule(LayoutItem5 item, Int32 position, Int32 glyphClass) {
        // A null entry means no rules exist for this glyph class.
        ObjectList2 candidates = rules[glyphClass];
        if (candidates == null) {
            return null;
        }

        // Rules are tried in stored order and the first rule that passes all three checks wins.
        // The first check starts one glyph after position, the second, passed false, starts one
        // glyph before it, and the third starts at position plus GetExtraIndexCount; each check
        // uses its own class table.
        foreach (IndexTable rule in candidates.GetItemsArray())
            if (PatternMatcher.MatchGlyphs(item, position + 1, rule.GetExtraIndices(), rules.GetLeftMargin(), true) &&
                PatternMatcher.MatchGlyphs(item, position - 1, rule.GetFirstIndices(), rules.GetFooter(), false) &&
                PatternMatcher.MatchGlyphs(item, position + rule.GetExtraIndexCount(), rule.GetSecondIndices(), rules.GetRightMargin(), true)) {
                return rule;
            }

        return null;
    }
}
