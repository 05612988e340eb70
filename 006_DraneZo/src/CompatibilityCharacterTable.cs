/// <summary>
/// Supplies a fixed list of 100 entries, one for each consecutive code point from 12888 to 12987 in
/// ascending order. Ninety-nine of them are built by Circled, which tags the code point with
/// EntryFlags.Circle and a mapping of one or two code points. Only 12927 is built directly, with
/// EntryFlags.None, no mapping and the joining type NonJoining. The list reaches the RangeTableBase
/// machinery through the BuildEntries override.
/// </summary>
internal sealed class CompatibilityCharacterTable : RangeTableBase<CompatibilityCharacterTable>
{
    /// <summary>
    /// Builds a new array on every call, with entries kept in ascending code-point order and no
    /// gaps or duplicates.
    /// </summary>
    protected override ResolvedBinding[] BuildEntries()
    {
        // Mappings hold one or two code points. The two-value ones (12888-12895, 12924, 12925 and
        // 12977-12987) keep their values in the order given.
        return new ResolvedBinding[]
        {
            Circled(12888, 50, 56),
            Circled(12889, 50, 57),
            Circled(12890, 51, 48),
            Circled(12891, 51, 49),
            Circled(12892, 51, 50),
            Circled(12893, 51, 51),
            Circled(12894, 51, 52),
            Circled(12895, 51, 53),
            Circled(12896, 4352),
            Circled(12897, 4354),
            Circled(12898, 4355),
            Circled(12899, 4357),
            Circled(12900, 4358),
            Circled(12901, 4359),
            Circled(12902, 4361),
            Circled(12903, 4363),
            Circled(12904, 4364),
            Circled(12905, 4366),
            Circled(12906, 4367),
            Circled(12907, 4368),
            Circled(12908, 4369),
            Circled(12909, 4370),
            Circled(12910, 44032),
            Circled(12911, 45208),
            Circled(12912, 45796),
            Circled(12913, 46972),
            Circled(12914, 47560),
            Circled(12915, 48148),
            Circled(12916, 49324),
            Circled(12917, 50500),
            Circled(12918, 51088),
            Circled(12919, 52264),
            Circled(12920, 52852),
            Circled(12921, 53440),
            Circled(12922, 54028),
            Circled(12923, 54616),
            Circled(12924, 52280, 44256),
            Circled(12925, 51452, 51032),
            Circled(12926, 50864),
            new ResolvedBinding((ValueMapper)new IndexComparer(12927), EntryFlags.None, (JoiningType2?)JoiningType2.NonJoining),
            Circled(12928, 19968),
            Circled(12929, 20108),
            Circled(12930, 19977),
            Circled(12931, 22235),
            Circled(12932, 20116),
            Circled(12933, 20845),
            Circled(12934, 19971),
            Circled(12935, 20843),
            Circled(12936, 20061),
            Circled(12937, 21313),
            Circled(12938, 26376),
            Circled(12939, 28779),
            Circled(12940, 27700),
            Circled(12941, 26408),
            Circled(12942, 37329),
            Circled(12943, 22303),
            Circled(12944, 26085),
            Circled(12945, 26666),
            Circled(12946, 26377),
            Circled(12947, 31038),
            Circled(12948, 21517),
            Circled(12949, 29305),
            Circled(12950, 36001),
            Circled(12951, 31069),
            Circled(12952, 21172),
            Circled(12953, 31192),
            Circled(12954, 30007),
            Circled(12955, 22899),
            Circled(12956, 36969),
            Circled(12957, 20778),
            Circled(12958, 21360),
            Circled(12959, 27880),
            Circled(12960, 38917),
            Circled(12961, 20241),
            Circled(12962, 20889),
            Circled(12963, 27491),
            Circled(12964, 19978),
            Circled(12965, 20013),
            Circled(12966, 19979),
            Circled(12967, 24038),
            Circled(12968, 21491),
            Circled(12969, 21307),
            Circled(12970, 23447),
            Circled(12971, 23398),
            Circled(12972, 30435),
            Circled(12973, 20225),
            Circled(12974, 36039),
            Circled(12975, 21332),
            Circled(12976, 22812),
            Circled(12977, 51, 54),
            Circled(12978, 51, 55),
            Circled(12979, 51, 56),
            Circled(12980, 51, 57),
            Circled(12981, 52, 48),
            Circled(12982, 52, 49),
            Circled(12983, 52, 50),
            Circled(12984, 52, 51),
            Circled(12985, 52, 52),
            Circled(12986, 52, 53),
            Circled(12987, 52, 54)
        };
    }

    /// <summary>
    /// Shared constructor for the circle-flagged entries: it wraps the code point in an
    /// IndexComparer cast to ValueMapper and passes the mapping through. Because mapping is a
    /// params array, each call gets its own array built from the listed values.
    /// </summary>
    private static ResolvedBinding Circled(int codePoint, params int[] mapping)
    {
        // Every entry made here carries EntryFlags.Circle and no joining type, unlike the single
        // direct entry for 12927.
        return new ResolvedBinding((ValueMapper)new IndexComparer(codePoint), EntryFlags.Circle, mapping);
    }
}
