/// <summary>
/// Supplies the base class with a fixed table of 100 entries in ascending order, running from 71914
/// to 119135 with no gap: each entry's low value is one above the previous entry's high value. An
/// entry matches either a span, through a RangeValidator, or a single value, through an
/// IndexComparer, and carries a flag that is mostly Valid or Disallowed. Some Valid entries add
/// JoiningType2.NotValidIn2008, one span is Ignored, and the last two single values are Mapped to
/// two-value arrays. Each call builds a new array, and an edited bound must keep its neighbouring
/// entries adjoining.
/// </summary>
internal sealed class CharacterRangeTable4 : RangeTableBase<CharacterRangeTable4> {
    protected override ResolvedBinding[] CreateEntries() {
        ResolvedBinding[] result;
        result = new ResolvedBinding[100] {
            new ResolvedBinding(new RangeValidator(71914, 71922), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(71923, 71934), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(71935), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(71936, 72383), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72384, 72440), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(72441, 72703), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72704, 72712), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(72713), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72714, 72758), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(72759), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72760, 72768), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(72769, 72773), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(72774, 72783), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72784, 72793), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(72794, 72812), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(72813, 72815), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72816, 72817), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(72818, 72847), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(72848, 72849), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72850, 72871), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(72872), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(72873, 72886), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(72887, 73727), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(73728, 74606), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(74607, 74648), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(74649), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(74650, 74751), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(74752, 74850), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(74851, 74862), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new IndexComparer(74863), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(74864, 74867), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new IndexComparer(74868), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(74869, 74879), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(74880, 75075), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(75076, 77823), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(77824, 78894), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(78895, 82943), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(82944, 83526), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(83527, 92159), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92160, 92728), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(92729, 92735), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92736, 92766), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(92767), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92768, 92777), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(92778, 92781), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92782, 92783), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(92784, 92879), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92880, 92909), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(92910, 92911), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92912, 92916), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(92917), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(92918, 92927), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(92928, 92982), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(92983, 92991), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(92992, 92995), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(92996, 92997), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(92998, 93007), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(93008, 93017), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(93018), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(93019, 93025), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new IndexComparer(93026), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(93027, 93047), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(93048, 93052), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(93053, 93071), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(93072, 93951), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(93952, 94020), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(94021, 94031), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(94032, 94078), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(94079, 94094), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(94095, 94111), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(94112, 94175), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(94176), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(94177, 94207), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(94208, 100332), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(100333, 100351), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(100352, 101106), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(101107, 110591), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(110592, 110593), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(110594, 113663), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(113664, 113770), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(113771, 113775), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(113776, 113788), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(113789, 113791), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(113792, 113800), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(113801, 113807), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(113808, 113817), EntryFlags.Valid),
            new ResolvedBinding(new RangeValidator(113818, 113819), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(113820), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(113821, 113822), EntryFlags.Valid),
            new ResolvedBinding(new IndexComparer(113823), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(113824, 113827), EntryFlags.Ignored),
            new ResolvedBinding(new RangeValidator(113828, 118783), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(118784, 119029), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(119030, 119039), EntryFlags.Disallowed),
            new ResolvedBinding(new RangeValidator(119040, 119078), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(119079, 119080), EntryFlags.Disallowed),
            new ResolvedBinding(new IndexComparer(119081), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new RangeValidator(119082, 119133), EntryFlags.Valid, new JoiningType2?(JoiningType2.NotValidIn2008)),
            new ResolvedBinding(new IndexComparer(119134), EntryFlags.Mapped, new int[2] { 119127, 119141 }),
            new ResolvedBinding(new IndexComparer(119135), EntryFlags.Mapped, new int[2] { 119128, 119141 })
        };
        return result;
    }
}
