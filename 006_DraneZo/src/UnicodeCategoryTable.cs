/// <summary>
/// Builds a fixed table of 38 code point entries for its RangeTableBase parent, each entry with an
/// IDNA status. The entries run in ascending order without gaps from 195100 to 1114111. Two single
/// points are mapped to replacement values, one range is ignored, and all the rest are disallowed.
/// Most large blocks are followed by a separate two-point range at their end, kept as its own entry
/// even though the status is the same.
/// </summary>
internal sealed class UnicodeCategoryTable : RangeTableBase<UnicodeCategoryTable>
{
    /// <summary>
    /// The array length must equal the number of assignments below; an added entry without a larger
    /// size throws an IndexOutOfRangeException when its index runs past the end.
    /// </summary>
    protected override TableEntry[] BuildRanges() {
        TableEntry[] ranges = new TableEntry[38];
        // Mapped entries carry the code points they map to as an array, here one value each;
        // entries with other statuses pass none.
        ranges[0] = new TableEntry(new SingleCodePoint(195100), IdnaStatus.Mapped, new int[]{ 40763 });
        ranges[1] = new TableEntry(new SingleCodePoint(195101), IdnaStatus.Mapped, new int[]{ 173568 });
        // Each entry starts one above where the previous one ends, as here after 195101, so edits
        // must keep the n then n+1 chaining to leave no gaps or overlaps.
        ranges[2] = new TableEntry(new CodePointRange(195102, 196605), IdnaStatus.Disallowed);
        ranges[3] = new TableEntry(new CodePointRange(196606, 196607), IdnaStatus.Disallowed);
        ranges[4] = new TableEntry(new CodePointRange(196608, 262141), IdnaStatus.Disallowed);
        ranges[5] = new TableEntry(new CodePointRange(262142, 262143), IdnaStatus.Disallowed);
        ranges[6] = new TableEntry(new CodePointRange(262144, 327677), IdnaStatus.Disallowed);
        ranges[7] = new TableEntry(new CodePointRange(327678, 327679), IdnaStatus.Disallowed);
        ranges[8] = new TableEntry(new CodePointRange(327680, 393213), IdnaStatus.Disallowed);
        ranges[9] = new TableEntry(new CodePointRange(393214, 393215), IdnaStatus.Disallowed);
        ranges[10] = new TableEntry(new CodePointRange(393216, 458749), IdnaStatus.Disallowed);
        ranges[11] = new TableEntry(new CodePointRange(458750, 458751), IdnaStatus.Disallowed);
        ranges[12] = new TableEntry(new CodePointRange(458752, 524285), IdnaStatus.Disallowed);
        ranges[13] = new TableEntry(new CodePointRange(524286, 524287), IdnaStatus.Disallowed);
        ranges[14] = new TableEntry(new CodePointRange(524288, 589821), IdnaStatus.Disallowed);
        ranges[15] = new TableEntry(new CodePointRange(589822, 589823), IdnaStatus.Disallowed);
        ranges[16] = new TableEntry(new CodePointRange(589824, 655357), IdnaStatus.Disallowed);
        ranges[17] = new TableEntry(new CodePointRange(655358, 655359), IdnaStatus.Disallowed);
        ranges[18] = new TableEntry(new CodePointRange(655360, 720893), IdnaStatus.Disallowed);
        ranges[19] = new TableEntry(new CodePointRange(720894, 720895), IdnaStatus.Disallowed);
        ranges[20] = new TableEntry(new CodePointRange(720896, 786429), IdnaStatus.Disallowed);
        ranges[21] = new TableEntry(new CodePointRange(786430, 786431), IdnaStatus.Disallowed);
        ranges[22] = new TableEntry(new CodePointRange(786432, 851965), IdnaStatus.Disallowed);
        ranges[23] = new TableEntry(new CodePointRange(851966, 851967), IdnaStatus.Disallowed);
        ranges[24] = new TableEntry(new CodePointRange(851968, 917501), IdnaStatus.Disallowed);
        ranges[25] = new TableEntry(new CodePointRange(917502, 917503), IdnaStatus.Disallowed);
        // Two single points before the range 917506–917535, each its own entry though all three
        // are disallowed.
        ranges[26] = new TableEntry(new SingleCodePoint(917504), IdnaStatus.Disallowed);
        ranges[27] = new TableEntry(new SingleCodePoint(917505), IdnaStatus.Disallowed);
        ranges[28] = new TableEntry(new CodePointRange(917506, 917535), IdnaStatus.Disallowed);
        ranges[29] = new TableEntry(new CodePointRange(917536, 917631), IdnaStatus.Disallowed);
        ranges[30] = new TableEntry(new CodePointRange(917632, 917759), IdnaStatus.Disallowed);
        // The only Ignored range in the table, 917760 to 917999 inclusive, between two disallowed
        // neighbours.
        ranges[31] = new TableEntry(new CodePointRange(917760, 917999), IdnaStatus.Ignored);
        ranges[32] = new TableEntry(new CodePointRange(918000, 983037), IdnaStatus.Disallowed);
        ranges[33] = new TableEntry(new CodePointRange(983038, 983039), IdnaStatus.Disallowed);
        ranges[34] = new TableEntry(new CodePointRange(983040, 1048573), IdnaStatus.Disallowed);
        ranges[35] = new TableEntry(new CodePointRange(1048574, 1048575), IdnaStatus.Disallowed);
        ranges[36] = new TableEntry(new CodePointRange(1048576, 1114109), IdnaStatus.Disallowed);
        // The final entry ends at 1114111, the highest Unicode code point, so the table reaches
        // the end of the code space.
        ranges[37] = new TableEntry(new CodePointRange(1114110, 1114111), IdnaStatus.Disallowed);
        return ranges;
    }
}
