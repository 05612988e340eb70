/// <summary>
/// Supplies the shared range-table base with a fixed table of 100 entries, allocated anew on each
/// CreateEntries call. Each entry pairs either a single key or a two-bound key range with a status
/// flag. Some Valid entries also pass JoiningType2.None, and every Mapped entry carries a
/// one-element replacement array. Entries run in ascending key order, and each starts one past the
/// previous entry's last key, so together they span 11513 through 12080 with no gaps when bounds
/// are read as inclusive.
/// </summary>
internal sealed class CharacterClassTable : RangeTableBase<CharacterClassTable> {
    protected override ResolvedBinding[] CreateEntries() {
        // The length is fixed at 100 and must equal the highest index written plus one. Adding or
        // removing an entry means resizing the array and renumbering every later index; otherwise
        // a slot stays null or an index goes out of range.
        ResolvedBinding[] arr = new ResolvedBinding[100];
        // The first range, 11513 to 11519, is Valid and passes JoiningType2.None. Entries written
        // without that argument take whatever the constructor gives by default.
        arr[0] = new ResolvedBinding(new RangeValidator(11513, 11519), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        // One two-bound entry covers 38 keys here, 11520 to 11557, and the next entry starts at
        // 11558, exactly one past its upper bound.
        arr[1] = new ResolvedBinding(new RangeValidator(11520, 11557), EntryFlags.Valid);
        // Statuses alternate over a short stretch: 11558 is Disallowed, 11559 Valid, 11560 to
        // 11564 Disallowed, 11565 Valid. Moving any bound by one therefore changes the status of a
        // key.
        arr[2] = new ResolvedBinding(new IndexComparer(11558), EntryFlags.Disallowed);
        arr[3] = new ResolvedBinding(new IndexComparer(11559), EntryFlags.Valid);
        arr[4] = new ResolvedBinding(new RangeValidator(11560, 11564), EntryFlags.Disallowed);
        arr[5] = new ResolvedBinding(new IndexComparer(11565), EntryFlags.Valid);
        arr[6] = new ResolvedBinding(new RangeValidator(11566, 11567), EntryFlags.Disallowed);
        // 11568 to 11621 and 11622 to 11623 are both Valid yet kept as separate entries. Merging
        // them would shift every later index down by one and leave the array one entry too long.
        arr[7] = new ResolvedBinding(new RangeValidator(11568, 11621), EntryFlags.Valid);
        arr[8] = new ResolvedBinding(new RangeValidator(11622, 11623), EntryFlags.Valid);
        arr[9] = new ResolvedBinding(new RangeValidator(11624, 11630), EntryFlags.Disallowed);
        // The first Mapped entry: key 11631 maps to 11617, which itself falls inside the Valid
        // range of entry 7 (11568 to 11621).
        arr[10] = new ResolvedBinding(new IndexComparer(11631), EntryFlags.Mapped, new int[1]{
        11617});
        // 11632 is Valid and carries JoiningType2.None, unlike the nearby Valid entries 11647 and
        // 11648 to 11670, which pass no such value.
        arr[11] = new ResolvedBinding(new IndexComparer(11632), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[12] = new ResolvedBinding(new RangeValidator(11633, 11646), EntryFlags.Disallowed);
        arr[13] = new ResolvedBinding(new IndexComparer(11647), EntryFlags.Valid);
        arr[14] = new ResolvedBinding(new RangeValidator(11648, 11670), EntryFlags.Valid);
        arr[15] = new ResolvedBinding(new RangeValidator(11671, 11679), EntryFlags.Disallowed);
        // From 11680 to 11743 one pattern repeats eight times: seven Valid keys, then a single
        // Disallowed key. It runs from 11680 to 11686 Valid with 11687 Disallowed, through to
        // 11736 to 11742 Valid with 11743 Disallowed.
        arr[16] = new ResolvedBinding(new RangeValidator(11680, 11686), EntryFlags.Valid);
        arr[17] = new ResolvedBinding(new IndexComparer(11687), EntryFlags.Disallowed);
        arr[18] = new ResolvedBinding(new RangeValidator(11688, 11694), EntryFlags.Valid);
        arr[19] = new ResolvedBinding(new IndexComparer(11695), EntryFlags.Disallowed);
        arr[20] = new ResolvedBinding(new RangeValidator(11696, 11702), EntryFlags.Valid);
        arr[21] = new ResolvedBinding(new IndexComparer(11703), EntryFlags.Disallowed);
        arr[22] = new ResolvedBinding(new RangeValidator(11704, 11710), EntryFlags.Valid);
        arr[23] = new ResolvedBinding(new IndexComparer(11711), EntryFlags.Disallowed);
        arr[24] = new ResolvedBinding(new RangeValidator(11712, 11718), EntryFlags.Valid);
        arr[25] = new ResolvedBinding(new IndexComparer(11719), EntryFlags.Disallowed);
        arr[26] = new ResolvedBinding(new RangeValidator(11720, 11726), EntryFlags.Valid);
        arr[27] = new ResolvedBinding(new IndexComparer(11727), EntryFlags.Disallowed);
        arr[28] = new ResolvedBinding(new RangeValidator(11728, 11734), EntryFlags.Valid);
        arr[29] = new ResolvedBinding(new IndexComparer(11735), EntryFlags.Disallowed);
        arr[30] = new ResolvedBinding(new RangeValidator(11736, 11742), EntryFlags.Valid);
        arr[31] = new ResolvedBinding(new IndexComparer(11743), EntryFlags.Disallowed);
        // 11744 to 11775 is a plain Valid range. From the next entry through index 42, every Valid
        // entry passes JoiningType2.None except the single key 11823 at index 37.
        arr[32] = new ResolvedBinding(new RangeValidator(11744, 11775), EntryFlags.Valid);
        arr[33] = new ResolvedBinding(new RangeValidator(11776, 11799), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[34] = new ResolvedBinding(new RangeValidator(11800, 11803), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[35] = new ResolvedBinding(new RangeValidator(11804, 11805), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[36] = new ResolvedBinding(new RangeValidator(11806, 11822), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[37] = new ResolvedBinding(new IndexComparer(11823), EntryFlags.Valid);
        arr[38] = new ResolvedBinding(new IndexComparer(11824), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[39] = new ResolvedBinding(new IndexComparer(11825), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[40] = new ResolvedBinding(new RangeValidator(11826, 11835), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[41] = new ResolvedBinding(new RangeValidator(11836, 11842), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[42] = new ResolvedBinding(new RangeValidator(11843, 11844), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        // 11845 to 11903 is one Disallowed span of 59 keys, the widest Disallowed entry in this
        // table.
        arr[43] = new ResolvedBinding(new RangeValidator(11845, 11903), EntryFlags.Disallowed);
        // This Valid range with JoiningType2.None is followed by a Disallowed key at 11930,
        // another such range at 11931 to 11934, and a Mapped key at 11935 that becomes 27597.
        arr[44] = new ResolvedBinding(new RangeValidator(11904, 11929), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[45] = new ResolvedBinding(new IndexComparer(11930), EntryFlags.Disallowed);
        arr[46] = new ResolvedBinding(new RangeValidator(11931, 11934), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        arr[47] = new ResolvedBinding(new IndexComparer(11935), EntryFlags.Mapped, new int[1]{
        27597});
        // 11936 to 12018 is the widest entry of all, 83 keys under one Valid binding.
        arr[48] = new ResolvedBinding(new RangeValidator(11936, 12018), EntryFlags.Valid, new JoiningType2?(JoiningType2.None));
        // 12019 maps to 40863, and the 12 keys after it, 12020 to 12031, are Disallowed.
        arr[49] = new ResolvedBinding(new IndexComparer(12019), EntryFlags.Mapped, new int[1]{
        40863});
        arr[50] = new ResolvedBinding(new RangeValidator(12020, 12031), EntryFlags.Disallowed);
        // From here to the end, every entry is a single Mapped key. Keys rise by one from 12032 to
        // 12080, and their targets also ascend strictly, from 19968 to 24049; for example, 12040
        // maps to 20154 and 12041 to 20799.
        arr[51] = new ResolvedBinding(new IndexComparer(12032), EntryFlags.Mapped, new int[1]{
        19968});
        arr[52] = new ResolvedBinding(new IndexComparer(12033), EntryFlags.Mapped, new int[1]{
        20008});
        arr[53] = new ResolvedBinding(new IndexComparer(12034), EntryFlags.Mapped, new int[1]{
        20022});
        arr[54] = new ResolvedBinding(new IndexComparer(12035), EntryFlags.Mapped, new int[1]{
        20031});
        arr[55] = new ResolvedBinding(new IndexComparer(12036), EntryFlags.Mapped, new int[1]{
        20057});
        arr[56] = new ResolvedBinding(new IndexComparer(12037), EntryFlags.Mapped, new int[1]{
        20101});
        arr[57] = new ResolvedBinding(new IndexComparer(12038), EntryFlags.Mapped, new int[1]{
        20108});
        arr[58] = new ResolvedBinding(new IndexComparer(12039), EntryFlags.Mapped, new int[1]{
        20128});
        arr[59] = new ResolvedBinding(new IndexComparer(12040), EntryFlags.Mapped, new int[1]{
        20154});
        arr[60] = new ResolvedBinding(new IndexComparer(12041), EntryFlags.Mapped, new int[1]{
        20799});
        arr[61] = new ResolvedBinding(new IndexComparer(12042), EntryFlags.Mapped, new int[1]{
        20837});
        arr[62] = new ResolvedBinding(new IndexComparer(12043), EntryFlags.Mapped, new int[1]{
        20843});
        arr[63] = new ResolvedBinding(new IndexComparer(12044), EntryFlags.Mapped, new int[1]{
        20866});
        arr[64] = new ResolvedBinding(new IndexComparer(12045), EntryFlags.Mapped, new int[1]{
        20886});
        arr[65] = new ResolvedBinding(new IndexComparer(12046), EntryFlags.Mapped, new int[1]{
        20907});
        arr[66] = new ResolvedBinding(new IndexComparer(12047), EntryFlags.Mapped, new int[1]{
        20960});
        arr[67] = new ResolvedBinding(new IndexComparer(12048), EntryFlags.Mapped, new int[1]{
        20981});
        arr[68] = new ResolvedBinding(new IndexComparer(12049), EntryFlags.Mapped, new int[1]{
        20992});
        arr[69] = new ResolvedBinding(new IndexComparer(12050), EntryFlags.Mapped, new int[1]{
        21147});
        arr[70] = new ResolvedBinding(new IndexComparer(12051), EntryFlags.Mapped, new int[1]{
        21241});
        arr[71] = new ResolvedBinding(new IndexComparer(12052), EntryFlags.Mapped, new int[1]{
        21269});
        arr[72] = new ResolvedBinding(new IndexComparer(12053), EntryFlags.Mapped, new int[1]{
        21274});
        arr[73] = new ResolvedBinding(new IndexComparer(12054), EntryFlags.Mapped, new int[1]{
        21304});
        arr[74] = new ResolvedBinding(new IndexComparer(12055), EntryFlags.Mapped, new int[1]{
        21313});
        arr[75] = new ResolvedBinding(new IndexComparer(12056), EntryFlags.Mapped, new int[1]{
        21340});
        arr[76] = new ResolvedBinding(new IndexComparer(12057), EntryFlags.Mapped, new int[1]{
        21353});
        arr[77] = new ResolvedBinding(new IndexComparer(12058), EntryFlags.Mapped, new int[1]{
        21378});
        arr[78] = new ResolvedBinding(new IndexComparer(12059), EntryFlags.Mapped, new int[1]{
        21430});
        arr[79] = new ResolvedBinding(new IndexComparer(12060), EntryFlags.Mapped, new int[1]{
        21448});
        arr[80] = new ResolvedBinding(new IndexComparer(12061), EntryFlags.Mapped, new int[1]{
        21475});
        arr[81] = new ResolvedBinding(new IndexComparer(12062), EntryFlags.Mapped, new int[1]{
        22231});
        arr[82] = new ResolvedBinding(new IndexComparer(12063), EntryFlags.Mapped, new int[1]{
        22303});
        arr[83] = new ResolvedBinding(new IndexComparer(12064), EntryFlags.Mapped, new int[1]{
        22763});
        arr[84] = new ResolvedBinding(new IndexComparer(12065), EntryFlags.Mapped, new int[1]{
        22786});
        arr[85] = new ResolvedBinding(new IndexComparer(12066), EntryFlags.Mapped, new int[1]{
        22794});
        arr[86] = new ResolvedBinding(new IndexComparer(12067), EntryFlags.Mapped, new int[1]{
        22805});
        arr[87] = new ResolvedBinding(new IndexComparer(12068), EntryFlags.Mapped, new int[1]{
        22823});
        arr[88] = new ResolvedBinding(new IndexComparer(12069), EntryFlags.Mapped, new int[1]{
        22899});
        arr[89] = new ResolvedBinding(new IndexComparer(12070), EntryFlags.Mapped, new int[1]{
        23376});
        arr[90] = new ResolvedBinding(new IndexComparer(12071), EntryFlags.Mapped, new int[1]{
        23424});
        arr[91] = new ResolvedBinding(new IndexComparer(12072), EntryFlags.Mapped, new int[1]{
        23544});
        arr[92] = new ResolvedBinding(new IndexComparer(12073), EntryFlags.Mapped, new int[1]{
        23567});
        arr[93] = new ResolvedBinding(new IndexComparer(12074), EntryFlags.Mapped, new int[1]{
        23586});
        arr[94] = new ResolvedBinding(new IndexComparer(12075), EntryFlags.Mapped, new int[1]{
        23608});
        // 12076 maps to 23662, the same target that key 64060 has in CharacterWidthTable.
        arr[95] = new ResolvedBinding(new IndexComparer(12076), EntryFlags.Mapped, new int[1]{
        23662});
        arr[96] = new ResolvedBinding(new IndexComparer(12077), EntryFlags.Mapped, new int[1]{
        23665});
        arr[97] = new ResolvedBinding(new IndexComparer(12078), EntryFlags.Mapped, new int[1]{
        24027});
        arr[98] = new ResolvedBinding(new IndexComparer(12079), EntryFlags.Mapped, new int[1]{
        24037});
        // The last entry closes the span at 12080. A new key after it would go at index 100 and
        // need the array grown to 101.
        arr[99] = new ResolvedBinding(new IndexComparer(12080), EntryFlags.Mapped, new int[1]{
        24049});
        // Each call returns a newly built array holding new entries.
        return arr;
    }
}
