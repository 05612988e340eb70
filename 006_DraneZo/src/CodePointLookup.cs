/// <summary>
/// Maps an integer code point to a ResolvedBinding by finding which of 84 contiguous, half-open
/// intervals it falls in and passing it to the matching RangeTableBase&lt;T&gt; table's FindEntry.
/// The method compares the code point against ascending exclusive upper bounds, from 262 up to
/// 1114112. The first bound it is below picks the table, so each table covers the span from the
/// previous bound up to one less than its own. No state is kept between calls: each lookup goes
/// through that table's static GetInstance() and returns FindEntry's result as is. Values at or
/// above 1114112 match no table and give null.
/// </summary>
internal sealed class CodePointLookup
{
    /// <summary>
    /// Walks the bounds in order, so the cost grows with the code point: a value below 262 costs
    /// one comparison, and a value in the last interval costs all 84. Each test leaves out the
    /// lower bound because every earlier test has already failed. If a bound is added, removed or
    /// moved, the list must stay strictly ascending. A bound placed out of order would hide the
    /// intervals after it, and their code points would go to the wrong table. The code point is
    /// passed to FindEntry unchanged, not offset, so each table works on absolute values.
    /// </summary>
    internal ResolvedBinding SelectTable(int codePoint)
    {
        // There is no lower-bound check, so zero and every negative value go to RangeTable01 as
        // well. What comes back for a negative input depends on how that table's FindEntry treats
        // values outside its entries.
        if (codePoint < 262)
        {
            return RangeTableBase<RangeTable01>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 365)
        {
            // Worked case: 300 fails the test against 262 and passes the test against 365, so
            // ConversionMappingTable is asked about 300. This interval covers 262 to 364, which is
            // 103 values.
            return RangeTableBase<ConversionMappingTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 484)
        {
            return RangeTableBase<ItemTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 592)
        {
            return RangeTableBase<CharacterMappingTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 936)
        {
            return RangeTableBase<RangeTable05>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 1068)
        {
            return RangeTableBase<ConfigTable2>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 1215)
        {
            return RangeTableBase<EntryTable9>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 1315)
        {
            return RangeTableBase<EntryTable6>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 1569)
        {
            return RangeTableBase<RangeTable09>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 2430)
        {
            // Intervals differ widely in size. This one runs from 1569 to 2429, which is 861
            // values, while the one above it covers only 1315 to 1568.
            return RangeTableBase<ArabicRangeTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 2769)
        {
            return RangeTableBase<DescriptorTableProvider>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 3146)
        {
            return RangeTableBase<CharClassTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 3558)
        {
            return RangeTableBase<RangeTableProvider>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 3980)
        {
            return RangeTableBase<RangeTable14>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 4808)
        {
            // Covers 3980 to 4807. The next interval is wider and runs from 4808 to 6464.
            return RangeTableBase<RangeTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 6465)
        {
            return RangeTableBase<CharRangeTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 7494)
        {
            return RangeTableBase<CharacterMappingTable2>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 7693)
        {
            return RangeTableBase<RangeTable18>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 7793)
        {
            return RangeTableBase<CodePointTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 7898)
        {
            return RangeTableBase<EntryTable12>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 8047)
        {
            return RangeTableBase<RangeTable21>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 8153)
        {
            return RangeTableBase<RangeTable22>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 8332)
        {
            return RangeTableBase<RangeTable23>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 8525)
        {
            return RangeTableBase<RangeTable24>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 9316)
        {
            return RangeTableBase<RangeTable25>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 9435)
        {
            return RangeTableBase<RangeTable26>.GetInstance().FindEntry(codePoint);
        }
        // Covers 9435 to 11084, which is 1650 values. The two intervals after it are much
        // narrower: 11085 to 11399 and 11400 to 11512.
        if (codePoint < 11085)
        {
            return RangeTableBase<RangeTable27>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 11400)
        {
            return RangeTableBase<CaseMappingTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 11513)
        {
            return RangeTableBase<CopticCaseMappings>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 12081)
        {
            return RangeTableBase<CharacterClassTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 12181)
        {
            return RangeTableBase<EntryCatalog2>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 12589)
        {
            return RangeTableBase<CodeRangeTableProvider>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 12692)
        {
            return RangeTableBase<HangulCompatibilityJamoTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 12888)
        {
            return RangeTableBase<RangeTable34>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 12988)
        {
            return RangeTableBase<CompatibilityCharacterTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 13088)
        {
            return RangeTableBase<RangeTable36>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 13188)
        {
            return RangeTableBase<RangeTable37>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 13288)
        {
            return RangeTableBase<RangeTable38>.GetInstance().FindEntry(codePoint);
        }
        // This is one of the widest intervals, from 13288 to 42619, so RangeTable39 must handle
        // more than 29,000 possible values. It comes right after three intervals of exactly 100
        // values each.
        if (codePoint < 42620)
        {
            return RangeTableBase<RangeTable39>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 42844)
        {
            return RangeTableBase<UnicodeRangeTableBuilder>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 43216)
        {
            return RangeTableBase<RangeTable41>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 43927)
        {
            return RangeTableBase<UnicodeRangeTable2>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 63790)
        {
            // Covers 43927 to 63789. From here to 65478 most intervals are about 100 to 200 values
            // wide.
            return RangeTableBase<CharacterRangeTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 63890)
        {
            return RangeTableBase<RangeTable44>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 63990)
        {
            return RangeTableBase<FirstMappingTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64096)
        {
            return RangeTableBase<CharacterWidthTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64197)
        {
            return RangeTableBase<RangeTable47>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64388)
        {
            return RangeTableBase<RangeTable48>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64575)
        {
            return RangeTableBase<RangeTable49>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64675)
        {
            return RangeTableBase<RangeTable50>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64775)
        {
            return RangeTableBase<RangeTable51>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 64907)
        {
            return RangeTableBase<RangeTable52>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 65082)
        {
            return RangeTableBase<RangeTable53>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 65275)
        {
            return RangeTableBase<PresentationFormTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 65377)
        {
            return RangeTableBase<FullWidthCharMap>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 65479)
        {
            return RangeTableBase<JapaneseLineBreakRules>.GetInstance().FindEntry(codePoint);
        }
        // Worked case: 65500 fails every test up to the bound 65479 and is below 66564, so
        // UnicodeRangeTable3 handles 65479 to 66563.
        if (codePoint < 66564)
        {
            return RangeTableBase<UnicodeRangeTable3>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 67644)
        {
            return RangeTableBase<ResourceTable4>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 68758)
        {
            return RangeTableBase<CharacterRangeTable2>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 70413)
        {
            return RangeTableBase<CharacterRangeTable3>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 71914)
        {
            return RangeTableBase<EntryTableProvider3>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 119136)
        {
            // The range 71914 to 119135 all goes to one table. Past it, the intervals up to 120798
            // are about 100 values each.
            return RangeTableBase<CharacterRangeTable4>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 119885)
        {
            return RangeTableBase<RangeTable63>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 119988)
        {
            return RangeTableBase<RangeTable64>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120089)
        {
            return RangeTableBase<FontEncodingTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120191)
        {
            return RangeTableBase<DescriptorTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120291)
        {
            return RangeTableBase<LookupTableBase>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120391)
        {
            return RangeTableBase<EncodingTableProvider>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120492)
        {
            return RangeTableBase<MathSymbolTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120594)
        {
            return RangeTableBase<GreekGlyphTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120695)
        {
            return RangeTableBase<MathAlphanumericMap>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 120799)
        {
            return RangeTableBase<MathAlphanumericMappings>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 125278)
        {
            // Covers 120799 to 125277. The joining-named tables after it cover 125278 to 126572
            // and 126573 to 127239.
            return RangeTableBase<UnicodeCategoryTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 126573)
        {
            return RangeTableBase<JoiningRuleTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 127240)
        {
            return RangeTableBase<JoiningTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 127509)
        {
            return RangeTableBase<RangeTable76>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 128536)
        {
            return RangeTableBase<RangeTable77>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 194590)
        {
            // Another very wide interval, from 128536 to 194589. The five intervals after it are
            // about 100 values each and end at 195099.
            return RangeTableBase<UnicodeRangeTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 194694)
        {
            return RangeTableBase<SecondMappingTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 194796)
        {
            return RangeTableBase<EntryTableProvider>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 194898)
        {
            return RangeTableBase<TableDescriptors>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 194999)
        {
            return RangeTableBase<PermissionTable>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 195100)
        {
            return RangeTableBase<EntryTableProvider2>.GetInstance().FindEntry(codePoint);
        }
        if (codePoint < 1114112)
        {
            // 1114112 is 0x110000, one more than the largest Unicode code point, 0x10FFFF. So this
            // last table covers 195100 through the end of the Unicode code space.
            return RangeTableBase<CodePointRangeTable>.GetInstance().FindEntry(codePoint);
        }
        // Reached only for values of 1114112 or more, which fall outside the Unicode code space.
        // Callers get null here and must handle it without passing the value to any table.
        return null;
    }
}
