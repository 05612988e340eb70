/// <summary>
/// Supplies a fixed lookup table for the integers 11400 through 11512, returned from the
/// CreateEntries override of RangeTableBase. Most of the table alternates in pairs: each even value
/// from 11400 to 11490 is Mapped to the single value one above it, and that odd value is itself
/// marked Valid. The tail breaks the pattern with ranged Valid entries, two more Mapped-to-next
/// pairs and a closing Disallowed range. Reading RangeValidator's two arguments as inclusive
/// bounds, the entries run in ascending order and cover every value in the span exactly once.
/// </summary>
internal sealed class CopticCaseMappings : RangeTableBase<CopticCaseMappings>
{
    /// <summary>
    /// Builds a new array on every call. Each ResolvedBinding pairs a key matcher with a flag and,
    /// for Mapped entries, a one-element target array, so a Mapped key yields exactly one value:
    /// 11424 gives 11425, while 11425 carries EntryFlags.Valid and no target.
    /// </summary>
    protected override ResolvedBinding[] CreateEntries()
    {
        // Single keys use IndexComparer and runs use RangeValidator. The first run, 11491–11492,
        // starts on the odd value that 11490 maps to, so 11491 has no entry of its own.
        // 11493–11498 is the only entry given a third JoiningType2 argument, here 0. The pairs
        // then resume at 11499→11500 and 11501→11502, but 11502 opens the Valid run 11502–11505,
        // and the last entry flags 11508–11512 as Disallowed. When editing, keep the ascending,
        // gap-free layout so each value still has exactly one entry.
        return new ResolvedBinding[]
        {
            new ResolvedBinding(new IndexComparer(11400), EntryFlags.Mapped, new int[]
            {
                11401
            }),
            new ResolvedBinding(new IndexComparer(11401), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11402), EntryFlags.Mapped, new int[]
            {
                11403
            }),
            new ResolvedBinding(new IndexComparer(11403), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11404), EntryFlags.Mapped, new int[]
            {
                11405
            }),
            new ResolvedBinding(new IndexComparer(11405), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11406), EntryFlags.Mapped, new int[]
            {
                11407
            }),
            new ResolvedBinding(new IndexComparer(11407), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11408), EntryFlags.Mapped, new int[]
            {
                11409
            }),
            new ResolvedBinding(new IndexComparer(11409), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11410), EntryFlags.Mapped, new int[]
            {
                11411
            }),
            new ResolvedBinding(new IndexComparer(11411), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11412), EntryFlags.Mapped, new int[]
            {
                11413
            }),
            new ResolvedBinding(new IndexComparer(11413), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11414), EntryFlags.Mapped, new int[]
            {
                11415
            }),
            new ResolvedBinding(new IndexComparer(11415), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11416), EntryFlags.Mapped, new int[]
            {
                11417
            }),
            new ResolvedBinding(new IndexComparer(11417), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11418), EntryFlags.Mapped, new int[]
            {
                11419
            }),
            new ResolvedBinding(new IndexComparer(11419), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11420), EntryFlags.Mapped, new int[]
            {
                11421
            }),
            new ResolvedBinding(new IndexComparer(11421), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11422), EntryFlags.Mapped, new int[]
            {
                11423
            }),
            new ResolvedBinding(new IndexComparer(11423), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11424), EntryFlags.Mapped, new int[]
            {
                11425
            }),
            new ResolvedBinding(new IndexComparer(11425), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11426), EntryFlags.Mapped, new int[]
            {
                11427
            }),
            new ResolvedBinding(new IndexComparer(11427), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11428), EntryFlags.Mapped, new int[]
            {
                11429
            }),
            new ResolvedBinding(new IndexComparer(11429), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11430), EntryFlags.Mapped, new int[]
            {
                11431
            }),
            new ResolvedBinding(new IndexComparer(11431), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11432), EntryFlags.Mapped, new int[]
            {
                11433
            }),
            new ResolvedBinding(new IndexComparer(11433), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11434), EntryFlags.Mapped, new int[]
            {
                11435
            }),
            new ResolvedBinding(new IndexComparer(11435), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11436), EntryFlags.Mapped, new int[]
            {
                11437
            }),
            new ResolvedBinding(new IndexComparer(11437), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11438), EntryFlags.Mapped, new int[]
            {
                11439
            }),
            new ResolvedBinding(new IndexComparer(11439), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11440), EntryFlags.Mapped, new int[]
            {
                11441
            }),
            new ResolvedBinding(new IndexComparer(11441), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11442), EntryFlags.Mapped, new int[]
            {
                11443
            }),
            new ResolvedBinding(new IndexComparer(11443), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11444), EntryFlags.Mapped, new int[]
            {
                11445
            }),
            new ResolvedBinding(new IndexComparer(11445), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11446), EntryFlags.Mapped, new int[]
            {
                11447
            }),
            new ResolvedBinding(new IndexComparer(11447), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11448), EntryFlags.Mapped, new int[]
            {
                11449
            }),
            new ResolvedBinding(new IndexComparer(11449), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11450), EntryFlags.Mapped, new int[]
            {
                11451
            }),
            new ResolvedBinding(new IndexComparer(11451), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11452), EntryFlags.Mapped, new int[]
            {
                11453
            }),
            new ResolvedBinding(new IndexComparer(11453), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11454), EntryFlags.Mapped, new int[]
            {
                11455
            }),
            new ResolvedBinding(new IndexComparer(11455), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11456), EntryFlags.Mapped, new int[]
            {
                11457
            }),
            new ResolvedBinding(new IndexComparer(11457), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11458), EntryFlags.Mapped, new int[]
            {
                11459
            }),
            new ResolvedBinding(new IndexComparer(11459), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11460), EntryFlags.Mapped, new int[]
            {
                11461
            }),
            new ResolvedBinding(new IndexComparer(11461), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11462), EntryFlags.Mapped, new int[]
            {
                11463
            }),
            new ResolvedBinding(new IndexComparer(11463), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11464), EntryFlags.Mapped, new int[]
            {
                11465
            }),
            new ResolvedBinding(new IndexComparer(11465), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11466), EntryFlags.Mapped, new int[]
            {
                11467
            }),
            new ResolvedBinding(new IndexComparer(11467), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11468), EntryFlags.Mapped, new int[]
            {
                11469
            }),
            new ResolvedBinding(new IndexComparer(11469), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11470), EntryFlags.Mapped, new int[]
            {
                11471
            }),
            new ResolvedBinding(new IndexComparer(11471), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11472), EntryFlags.Mapped, new int[]
            {
                11473
            }),
            new ResolvedBinding(new IndexComparer(11473), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11474), EntryFlags.Mapped, new int[]
            {
                11475
            }),
            new ResolvedBinding(new IndexComparer(11475), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11476), EntryFlags.Mapped, new int[]
            {
                11477
            }),
            new ResolvedBinding(new IndexComparer(11477), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11478), EntryFlags.Mapped, new int[]
            {
                11479
            }),
            new ResolvedBinding(new IndexComparer(11479), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11480), EntryFlags.Mapped, new int[]
            {
                11481
            }),
            new ResolvedBinding(new IndexComparer(11481), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11482), EntryFlags.Mapped, new int[]
            {
                11483
            }),
            new ResolvedBinding(new IndexComparer(11483), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11484), EntryFlags.Mapped, new int[]
            {
                11485
            }),
            new ResolvedBinding(new IndexComparer(11485), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11486), EntryFlags.Mapped, new int[]
            {
                11487
            }),
            new ResolvedBinding(new IndexComparer(11487), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11488), EntryFlags.Mapped, new int[]
            {
                11489
            }),
            new ResolvedBinding(new IndexComparer(11489), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11490), EntryFlags.Mapped, new int[]
            {
                11491
            }),
            new ResolvedBinding(new RangeValidator(11491, 11492), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(11493, 11498), EntryFlags.Valid, new JoiningType2?(0)),
            new ResolvedBinding(new IndexComparer(11499), EntryFlags.Mapped, new int[]
            {
                11500
            }),
            new ResolvedBinding(new IndexComparer(11500), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11501), EntryFlags.Mapped, new int[]
            {
                11502
            }),
            new ResolvedBinding(new RangeValidator(11502, 11505), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(11506), EntryFlags.Mapped, new int[]
            {
                11507
            }),
            new ResolvedBinding(new IndexComparer(11507), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(11508, 11512), EntryFlags.Disallowed)
        };
    }
}
