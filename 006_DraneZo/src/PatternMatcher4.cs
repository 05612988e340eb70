/// <summary>
/// Matches a glyph run against rule tables grouped by class index. TryMatch checks that the current
/// glyph is covered, takes its class from the left class table, asks FindMatch for the first rule
/// whose three sequences fit around the position, and passes that rule's extra count and entries to
/// MatchRepeated. MatchAll walks a rule's input span, skipping glyphs for which IsFieldMatch
/// returns true and applying nested lookups at recorded positions.
/// </summary>
internal class PatternMatcher4 : PatternMatcher3 {
    private readonly ItemGroup3 group;

    internal PatternMatcher4(ItemGroup3 itemGroup, MessageBase options, BuildOptions buildOptions, IStyleResolver4 resolver) : base(options, buildOptions, resolver) {
        group = itemGroup;
    }

    public override bool TryMatch(GlyphRunBuilder2 glyphs, ref int position) {
        int flags = group.GetLayout().Lookup2(glyphs.GetGlyph(position).GetCode());
        // A result of -1 from the layout lookup means the glyph is not covered, so no rule is
        // tried.
        if (flags == -1) {
            return false;
        }

        int index = group.GetLeft().GetClass(glyphs.GetGlyph(position).GetCode());
        IndexTable2 f = FindMatch(glyphs, position, index);
        if (f == null) {
            return false;
        }

        return MatchRepeated(glyphs, ref position, f.GetExtraCount(), f.GetEntries());
    }

    internal IndexTable2 FindMatch(GlyphRunBuilder2 glyphs, int position, int index) {
        ItemList14 d = group[index];
        if (d == null) {
            return null;
        }

        foreach (IndexTable2 item in d.CopyItems()) {
            // Rules are tried in stored order and the first whose three sequences all match wins:
            // extra indices from position+1 against left classes, primary indices from position-1
            // against primary classes, and secondary indices from position plus the extra count
            // against right classes.
            if (MatchWithTranslator(glyphs, position + 1, item.GetExtraIndices(), group.GetLeft(), true) && MatchWithTranslator(glyphs, position - 1, item.GetPrimaryIndices(), group.GetPrimary(), false) && MatchWithTranslator(glyphs, position + item.GetExtraCount(), item.GetSecondaryIndices(), group.GetRight(), true)) {
                return item;
            }
        }

        return null;
    }

    private bool MatchAll(GlyphRunBuilder2 glyphs, ref int position, IndexTable2 table) {
        int num = 0;
        // Evaluates to 0 when the table has entries and to the entry count itself otherwise.
        int num2 = table.GetEntryCount() > 0 ? 0 : table.GetEntryCount();

        while (num < table.GetExtraCount() && position < glyphs.GetGlyphCount()) {
            while (ValueMath.IsFieldMatch(glyphs.GetGlyph(position).GetCode(), ((IDocumentStyle) glyphs.GetFontSource().GetStyle()).Host().GetFlags(), Options, Options.GetHeader())) {
                position++;
                if (position == glyphs.GetGlyphCount()) {
                    return true;
                }
            }

            int num3 = position;
            bool flag = false;
            // At most one entry is used per step and entries are taken in order, so they must be
            // sorted by position. Example: extra count 3 and one entry at position 1; step 0
            // advances one glyph, step 1 applies the lookup, and if it moves position by 2, num
            // reaches 3 and the loop ends.
            if (num2 < table.GetEntryCount() && num == table.GetEntry(num2).GetPosition()) {
                flag = Resolver.Resolve(Scope, table.GetEntry(num2).GetLookupIndex()).Apply(glyphs, ref position, position + table.GetExtraCount());
                num2++;
            }

            if (!flag) {
                position++;
                num++;
            }
            else {
                num += position - num3;
            }
        }

        return true;
    }
}
