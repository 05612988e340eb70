/*
 * Tests whether a contextual rule applies at one position of the current glyph item. The glyph
 * there must pass the primary table's check, and its class from the second table picks a rule
 * list. FindRule returns the first rule in that list whose surrounding sequences all match. Match
 * then hands that rule's values and ranges to MatchSequence.
 */
using Aspose.Font;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

internal class ContextLookup : GlyphMatcher
{
    protected LookupGroup Lookup;

    internal ContextLookup(LookupGroup lookup, TableBase table, CMapTable cmap, GlyphResolver resolver) : base(table, cmap, resolver)
    {
        Lookup = lookup;
    }

    public override bool Match(FontContext2 context, ref int index)
    {
        // A result of -1 from the primary table rejects this glyph before any class or rule lookup
        // is done.
        if (Lookup.GetPrimary().hip(context.GetCurrentItem().dlx(index).mhx()) == -1) {
            return false;
        }
        int glyphClass = Lookup.GetSecond().dcd(context.GetCurrentItem().dlx(index).mhx());
        RangeTable rule = FindRule(context, index, glyphClass);
        // With no matching rule, Match returns false without passing index to MatchSequence.
        if (rule == null) {
            return false;
        }
        return MatchSequence(context, ref index, rule.GetValueCount(), rule.GetRanges());
    }

    protected RangeTable FindRule(FontContext2 context, int index, int glyphClass)
    {
        GlyphEntryList rules = Lookup[glyphClass];
        // A class with no rule list yields null, so Match fails.
        if (rules == null) {
            return null;
        }
        foreach (RangeTable rule in rules.GetEntries()) {
            // All three checks must pass, and rules are tried in list order. Values are checked
            // from index+1, indices from index-1 and extra indices from index+valueCount. For
            // example, at index 5 with a value count of 2, the checks start at 6, 4 and 7.
            if (GlyphMatcher.hav(context, index + 1, rule.GetValues(), Lookup.GetSecond(), true) && GlyphMatcher.hav(context, index - 1, rule.GetIndices(), Lookup.GetFirst(), false) && GlyphMatcher.hav(context, index + rule.GetValueCount(), rule.GetExtraIndices(), Lookup.GetThird(), true)) {
                return rule;
            }
        }
        return null;
    }
}
