/// <summary>
/// Builds a fixed table of 100 bindings, each pairing a matcher with a flag. Single-index matchers
/// (IndexComparer) are marked Mapped with a one-element target array, for example 43927 to 5063 and
/// 63744 to 35912. Range matchers (RangeValidator) are marked Valid or Disallowed, and some Valid
/// ones also carry JoiningType2.NonJoining. One range, 63751 to 63752, is Mapped, so both indexes
/// share the target 40860. The entries run in ascending order from 43927 to 63789 with no overlaps.
/// Lookups that depend on that order, or on the ranges being contiguous, must keep both when
/// entries are added or changed.
/// </summary>
internal sealed class CharacterRangeTable : RangeTableBase<CharacterRangeTable>
{
    protected override ResolvedBinding[] CreateEntries()
    {
        return new ResolvedBinding[100]
        {
            new ResolvedBinding(new IndexComparer(43927), EntryFlags.Mapped, new int[1]
            {
                5063
            }),
            new ResolvedBinding(new IndexComparer(43928), EntryFlags.Mapped, new int[1]
            {
                5064
            }),
            new ResolvedBinding(new IndexComparer(43929), EntryFlags.Mapped, new int[1]
            {
                5065
            }),
            new ResolvedBinding(new IndexComparer(43930), EntryFlags.Mapped, new int[1]
            {
                5066
            }),
            new ResolvedBinding(new IndexComparer(43931), EntryFlags.Mapped, new int[1]
            {
                5067
            }),
            new ResolvedBinding(new IndexComparer(43932), EntryFlags.Mapped, new int[1]
            {
                5068
            }),
            new ResolvedBinding(new IndexComparer(43933), EntryFlags.Mapped, new int[1]
            {
                5069
            }),
            new ResolvedBinding(new IndexComparer(43934), EntryFlags.Mapped, new int[1]
            {
                5070
            }),
            new ResolvedBinding(new IndexComparer(43935), EntryFlags.Mapped, new int[1]
            {
                5071
            }),
            new ResolvedBinding(new IndexComparer(43936), EntryFlags.Mapped, new int[1]
            {
                5072
            }),
            new ResolvedBinding(new IndexComparer(43937), EntryFlags.Mapped, new int[1]
            {
                5073
            }),
            new ResolvedBinding(new IndexComparer(43938), EntryFlags.Mapped, new int[1]
            {
                5074
            }),
            new ResolvedBinding(new IndexComparer(43939), EntryFlags.Mapped, new int[1]
            {
                5075
            }),
            new ResolvedBinding(new IndexComparer(43940), EntryFlags.Mapped, new int[1]
            {
                5076
            }),
            new ResolvedBinding(new IndexComparer(43941), EntryFlags.Mapped, new int[1]
            {
                5077
            }),
            new ResolvedBinding(new IndexComparer(43942), EntryFlags.Mapped, new int[1]
            {
                5078
            }),
            new ResolvedBinding(new IndexComparer(43943), EntryFlags.Mapped, new int[1]
            {
                5079
            }),
            new ResolvedBinding(new IndexComparer(43944), EntryFlags.Mapped, new int[1]
            {
                5080
            }),
            new ResolvedBinding(new IndexComparer(43945), EntryFlags.Mapped, new int[1]
            {
                5081
            }),
            new ResolvedBinding(new IndexComparer(43946), EntryFlags.Mapped, new int[1]
            {
                5082
            }),
            new ResolvedBinding(new IndexComparer(43947), EntryFlags.Mapped, new int[1]
            {
                5083
            }),
            new ResolvedBinding(new IndexComparer(43948), EntryFlags.Mapped, new int[1]
            {
                5084
            }),
            new ResolvedBinding(new IndexComparer(43949), EntryFlags.Mapped, new int[1]
            {
                5085
            }),
            new ResolvedBinding(new IndexComparer(43950), EntryFlags.Mapped, new int[1]
            {
                5086
            }),
            new ResolvedBinding(new IndexComparer(43951), EntryFlags.Mapped, new int[1]
            {
                5087
            }),
            new ResolvedBinding(new IndexComparer(43952), EntryFlags.Mapped, new int[1]
            {
                5088
            }),
            new ResolvedBinding(new IndexComparer(43953), EntryFlags.Mapped, new int[1]
            {
                5089
            }),
            new ResolvedBinding(new IndexComparer(43954), EntryFlags.Mapped, new int[1]
            {
                5090
            }),
            new ResolvedBinding(new IndexComparer(43955), EntryFlags.Mapped, new int[1]
            {
                5091
            }),
            new ResolvedBinding(new IndexComparer(43956), EntryFlags.Mapped, new int[1]
            {
                5092
            }),
            new ResolvedBinding(new IndexComparer(43957), EntryFlags.Mapped, new int[1]
            {
                5093
            }),
            new ResolvedBinding(new IndexComparer(43958), EntryFlags.Mapped, new int[1]
            {
                5094
            }),
            new ResolvedBinding(new IndexComparer(43959), EntryFlags.Mapped, new int[1]
            {
                5095
            }),
            new ResolvedBinding(new IndexComparer(43960), EntryFlags.Mapped, new int[1]
            {
                5096
            }),
            new ResolvedBinding(new IndexComparer(43961), EntryFlags.Mapped, new int[1]
            {
                5097
            }),
            new ResolvedBinding(new IndexComparer(43962), EntryFlags.Mapped, new int[1]
            {
                5098
            }),
            new ResolvedBinding(new IndexComparer(43963), EntryFlags.Mapped, new int[1]
            {
                5099
            }),
            new ResolvedBinding(new IndexComparer(43964), EntryFlags.Mapped, new int[1]
            {
                5100
            }),
            new ResolvedBinding(new IndexComparer(43965), EntryFlags.Mapped, new int[1]
            {
                5101
            }),
            new ResolvedBinding(new IndexComparer(43966), EntryFlags.Mapped, new int[1]
            {
                5102
            }),
            new ResolvedBinding(new IndexComparer(43967), EntryFlags.Mapped, new int[1]
            {
                5103
            }),
            new ResolvedBinding(new RangeValidator(43968, 44010), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(44011), EntryFlags.Valid, JoiningType2.NonJoining),
            new ResolvedBinding(new RangeValidator(44012, 44013), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(44014, 44015), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(44016, 44025), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(44026, 44031), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(44032, 55203), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(55204, 55215), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(55216, 55238), EntryFlags.Valid, JoiningType2.NonJoining),
            new ResolvedBinding(new RangeValidator(55239, 55242), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(55243, 55291), EntryFlags.Valid, JoiningType2.NonJoining),
            new ResolvedBinding(new RangeValidator(55292, 55295), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(55296, 57343), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(57344, 63743), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(63744), EntryFlags.Mapped, new int[1]
            {
                35912
            }),
            new ResolvedBinding(new IndexComparer(63745), EntryFlags.Mapped, new int[1]
            {
                26356
            }),
            new ResolvedBinding(new IndexComparer(63746), EntryFlags.Mapped, new int[1]
            {
                36554
            }),
            new ResolvedBinding(new IndexComparer(63747), EntryFlags.Mapped, new int[1]
            {
                36040
            }),
            new ResolvedBinding(new IndexComparer(63748), EntryFlags.Mapped, new int[1]
            {
                28369
            }),
            new ResolvedBinding(new IndexComparer(63749), EntryFlags.Mapped, new int[1]
            {
                20018
            }),
            new ResolvedBinding(new IndexComparer(63750), EntryFlags.Mapped, new int[1]
            {
                21477
            }),
            new ResolvedBinding(new RangeValidator(63751, 63752), EntryFlags.Mapped, new int[1]
            {
                40860
            }),
            new ResolvedBinding(new IndexComparer(63753), EntryFlags.Mapped, new int[1]
            {
                22865
            }),
            new ResolvedBinding(new IndexComparer(63754), EntryFlags.Mapped, new int[1]
            {
                37329
            }),
            new ResolvedBinding(new IndexComparer(63755), EntryFlags.Mapped, new int[1]
            {
                21895
            }),
            new ResolvedBinding(new IndexComparer(63756), EntryFlags.Mapped, new int[1]
            {
                22856
            }),
            new ResolvedBinding(new IndexComparer(63757), EntryFlags.Mapped, new int[1]
            {
                25078
            }),
            new ResolvedBinding(new IndexComparer(63758), EntryFlags.Mapped, new int[1]
            {
                30313
            }),
            new ResolvedBinding(new IndexComparer(63759), EntryFlags.Mapped, new int[1]
            {
                32645
            }),
            new ResolvedBinding(new IndexComparer(63760), EntryFlags.Mapped, new int[1]
            {
                34367
            }),
            new ResolvedBinding(new IndexComparer(63761), EntryFlags.Mapped, new int[1]
            {
                34746
            }),
            new ResolvedBinding(new IndexComparer(63762), EntryFlags.Mapped, new int[1]
            {
                35064
            }),
            new ResolvedBinding(new IndexComparer(63763), EntryFlags.Mapped, new int[1]
            {
                37007
            }),
            new ResolvedBinding(new IndexComparer(63764), EntryFlags.Mapped, new int[1]
            {
                27138
            }),
            new ResolvedBinding(new IndexComparer(63765), EntryFlags.Mapped, new int[1]
            {
                27931
            }),
            new ResolvedBinding(new IndexComparer(63766), EntryFlags.Mapped, new int[1]
            {
                28889
            }),
            new ResolvedBinding(new IndexComparer(63767), EntryFlags.Mapped, new int[1]
            {
                29662
            }),
            new ResolvedBinding(new IndexComparer(63768), EntryFlags.Mapped, new int[1]
            {
                33853
            }),
            new ResolvedBinding(new IndexComparer(63769), EntryFlags.Mapped, new int[1]
            {
                37226
            }),
            new ResolvedBinding(new IndexComparer(63770), EntryFlags.Mapped, new int[1]
            {
                39409
            }),
            new ResolvedBinding(new IndexComparer(63771), EntryFlags.Mapped, new int[1]
            {
                20098
            }),
            new ResolvedBinding(new IndexComparer(63772), EntryFlags.Mapped, new int[1]
            {
                21365
            }),
            new ResolvedBinding(new IndexComparer(63773), EntryFlags.Mapped, new int[1]
            {
                27396
            }),
            new ResolvedBinding(new IndexComparer(63774), EntryFlags.Mapped, new int[1]
            {
                29211
            }),
            new ResolvedBinding(new IndexComparer(63775), EntryFlags.Mapped, new int[1]
            {
                34349
            }),
            new ResolvedBinding(new IndexComparer(63776), EntryFlags.Mapped, new int[1]
            {
                40478
            }),
            new ResolvedBinding(new IndexComparer(63777), EntryFlags.Mapped, new int[1]
            {
                23888
            }),
            new ResolvedBinding(new IndexComparer(63778), EntryFlags.Mapped, new int[1]
            {
                28651
            }),
            new ResolvedBinding(new IndexComparer(63779), EntryFlags.Mapped, new int[1]
            {
                34253
            }),
            new ResolvedBinding(new IndexComparer(63780), EntryFlags.Mapped, new int[1]
            {
                35172
            }),
            new ResolvedBinding(new IndexComparer(63781), EntryFlags.Mapped, new int[1]
            {
                25289
            }),
            new ResolvedBinding(new IndexComparer(63782), EntryFlags.Mapped, new int[1]
            {
                33240
            }),
            new ResolvedBinding(new IndexComparer(63783), EntryFlags.Mapped, new int[1]
            {
                34847
            }),
            new ResolvedBinding(new IndexComparer(63784), EntryFlags.Mapped, new int[1]
            {
                24266
            }),
            new ResolvedBinding(new IndexComparer(63785), EntryFlags.Mapped, new int[1]
            {
                26391
            }),
            new ResolvedBinding(new IndexComparer(63786), EntryFlags.Mapped, new int[1]
            {
                28010
            }),
            new ResolvedBinding(new IndexComparer(63787), EntryFlags.Mapped, new int[1]
            {
                29436
            }),
            new ResolvedBinding(new IndexComparer(63788), EntryFlags.Mapped, new int[1]
            {
                37070
            }),
            new ResolvedBinding(new IndexComparer(63789), EntryFlags.Mapped, new int[1]
            {
                20358
            })
        };
    }
}
