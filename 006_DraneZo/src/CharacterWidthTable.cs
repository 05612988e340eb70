/// <summary>
/// Supplies the shared range-table base with a fixed table of 100 entries covering keys 63990
/// through 64095. Entries run in ascending order, and each starts one past the previous entry's
/// last key. Most entries map one key to a one-element replacement array, and the rest are Valid
/// keys or ranges with no replacement; no entry here is Disallowed. Five two-bound entries cover 11
/// keys between them, which is how 106 keys fit in 100 entries.
/// </summary>
internal sealed class CharacterWidthTable : RangeTableBase<CharacterWidthTable> {
    protected override ResolvedBinding[] CreateEntries() {
        // The array is filled by literal index, so inserting an entry means growing the length
        // past 100 and renumbering every later index.
        ResolvedBinding[] arr = new ResolvedBinding[100];
        // Keys 63990 through 64013 each map to a single value, one entry per key. The targets are
        // not in order: 63990 gives 33256 while 63991 gives 31435.
        arr[0] = new ResolvedBinding(new IndexComparer(63990), EntryFlags.Mapped, new int[1]{
        33256});
        arr[1] = new ResolvedBinding(new IndexComparer(63991), EntryFlags.Mapped, new int[1]{
        31435});
        arr[2] = new ResolvedBinding(new IndexComparer(63992), EntryFlags.Mapped, new int[1]{
        31520});
        arr[3] = new ResolvedBinding(new IndexComparer(63993), EntryFlags.Mapped, new int[1]{
        31890});
        arr[4] = new ResolvedBinding(new IndexComparer(63994), EntryFlags.Mapped, new int[1]{
        29376});
        arr[5] = new ResolvedBinding(new IndexComparer(63995), EntryFlags.Mapped, new int[1]{
        28825});
        arr[6] = new ResolvedBinding(new IndexComparer(63996), EntryFlags.Mapped, new int[1]{
        35672});
        arr[7] = new ResolvedBinding(new IndexComparer(63997), EntryFlags.Mapped, new int[1]{
        20160});
        arr[8] = new ResolvedBinding(new IndexComparer(63998), EntryFlags.Mapped, new int[1]{
        33590});
        arr[9] = new ResolvedBinding(new IndexComparer(63999), EntryFlags.Mapped, new int[1]{
        21050});
        // 63999 gives 21050 and 64000 gives 20999, so targets can fall while keys rise by one.
        // Every target array here holds exactly one element.
        arr[10] = new ResolvedBinding(new IndexComparer(64000), EntryFlags.Mapped, new int[1]{
        20999});
        arr[11] = new ResolvedBinding(new IndexComparer(64001), EntryFlags.Mapped, new int[1]{
        24230});
        arr[12] = new ResolvedBinding(new IndexComparer(64002), EntryFlags.Mapped, new int[1]{
        25299});
        arr[13] = new ResolvedBinding(new IndexComparer(64003), EntryFlags.Mapped, new int[1]{
        31958});
        arr[14] = new ResolvedBinding(new IndexComparer(64004), EntryFlags.Mapped, new int[1]{
        23429});
        arr[15] = new ResolvedBinding(new IndexComparer(64005), EntryFlags.Mapped, new int[1]{
        27934});
        arr[16] = new ResolvedBinding(new IndexComparer(64006), EntryFlags.Mapped, new int[1]{
        26292});
        arr[17] = new ResolvedBinding(new IndexComparer(64007), EntryFlags.Mapped, new int[1]{
        36667});
        arr[18] = new ResolvedBinding(new IndexComparer(64008), EntryFlags.Mapped, new int[1]{
        34892});
        arr[19] = new ResolvedBinding(new IndexComparer(64009), EntryFlags.Mapped, new int[1]{
        38477});
        arr[20] = new ResolvedBinding(new IndexComparer(64010), EntryFlags.Mapped, new int[1]{
        35211});
        arr[21] = new ResolvedBinding(new IndexComparer(64011), EntryFlags.Mapped, new int[1]{
        24275});
        arr[22] = new ResolvedBinding(new IndexComparer(64012), EntryFlags.Mapped, new int[1]{
        20800});
        arr[23] = new ResolvedBinding(new IndexComparer(64013), EntryFlags.Mapped, new int[1]{
        21952});
        // The first break in the mapped run: 64014 and 64015 are Valid, keep no replacement, and
        // share one range entry.
        arr[24] = new ResolvedBinding(new RangeValidator(64014, 64015), EntryFlags.Valid);
        arr[25] = new ResolvedBinding(new IndexComparer(64016), EntryFlags.Mapped, new int[1]{
        22618});
        // 64017 stays Valid between two mapped keys, 64016 (to 22618) and 64018 (to 26228). The
        // same single-key Valid pattern recurs at 64031 and 64033.
        arr[26] = new ResolvedBinding(new IndexComparer(64017), EntryFlags.Valid);
        arr[27] = new ResolvedBinding(new IndexComparer(64018), EntryFlags.Mapped, new int[1]{
        26228});
        // Another two-key Valid range. Valid entries in this table never pass a JoiningType2
        // value, unlike many in CharacterClassTable.
        arr[28] = new ResolvedBinding(new RangeValidator(64019, 64020), EntryFlags.Valid);
        arr[29] = new ResolvedBinding(new IndexComparer(64021), EntryFlags.Mapped, new int[1]{
        20958});
        arr[30] = new ResolvedBinding(new IndexComparer(64022), EntryFlags.Mapped, new int[1]{
        29482});
        arr[31] = new ResolvedBinding(new IndexComparer(64023), EntryFlags.Mapped, new int[1]{
        30410});
        arr[32] = new ResolvedBinding(new IndexComparer(64024), EntryFlags.Mapped, new int[1]{
        31036});
        // Keys 64024 to 64027 map to 31036, 31070, 31077 and 31119, a short ascending run that
        // ends at 64028 with 38742.
        arr[33] = new ResolvedBinding(new IndexComparer(64025), EntryFlags.Mapped, new int[1]{
        31070});
        arr[34] = new ResolvedBinding(new IndexComparer(64026), EntryFlags.Mapped, new int[1]{
        31077});
        arr[35] = new ResolvedBinding(new IndexComparer(64027), EntryFlags.Mapped, new int[1]{
        31119});
        arr[36] = new ResolvedBinding(new IndexComparer(64028), EntryFlags.Mapped, new int[1]{
        38742});
        arr[37] = new ResolvedBinding(new IndexComparer(64029), EntryFlags.Mapped, new int[1]{
        31934});
        arr[38] = new ResolvedBinding(new IndexComparer(64030), EntryFlags.Mapped, new int[1]{
        32701});
        arr[39] = new ResolvedBinding(new IndexComparer(64031), EntryFlags.Valid);
        arr[40] = new ResolvedBinding(new IndexComparer(64032), EntryFlags.Mapped, new int[1]{
        34322});
        arr[41] = new ResolvedBinding(new IndexComparer(64033), EntryFlags.Valid);
        arr[42] = new ResolvedBinding(new IndexComparer(64034), EntryFlags.Mapped, new int[1]{
        35576});
        // A two-key Valid range, 64035 to 64036, breaks the mapped run once more before 64037 and
        // 64038.
        arr[43] = new ResolvedBinding(new RangeValidator(64035, 64036), EntryFlags.Valid);
        arr[44] = new ResolvedBinding(new IndexComparer(64037), EntryFlags.Mapped, new int[1]{
        36920});
        arr[45] = new ResolvedBinding(new IndexComparer(64038), EntryFlags.Mapped, new int[1]{
        37117});
        // 64039 to 64041 is the widest entry in this table, three Valid keys under one binding.
        arr[46] = new ResolvedBinding(new RangeValidator(64039, 64041), EntryFlags.Valid);
        // From 64042 through 64092, the table is an unbroken run of 51 single-key Mapped entries
        // at indices 47 to 97. In this run the index always equals the key minus 63995; for
        // example, 64042 sits at 47.
        arr[47] = new ResolvedBinding(new IndexComparer(64042), EntryFlags.Mapped, new int[1]{
        39151});
        arr[48] = new ResolvedBinding(new IndexComparer(64043), EntryFlags.Mapped, new int[1]{
        39164});
        arr[49] = new ResolvedBinding(new IndexComparer(64044), EntryFlags.Mapped, new int[1]{
        39208});
        arr[50] = new ResolvedBinding(new IndexComparer(64045), EntryFlags.Mapped, new int[1]{
        40372});
        arr[51] = new ResolvedBinding(new IndexComparer(64046), EntryFlags.Mapped, new int[1]{
        37086});
        arr[52] = new ResolvedBinding(new IndexComparer(64047), EntryFlags.Mapped, new int[1]{
        38583});
        arr[53] = new ResolvedBinding(new IndexComparer(64048), EntryFlags.Mapped, new int[1]{
        20398});
        arr[54] = new ResolvedBinding(new IndexComparer(64049), EntryFlags.Mapped, new int[1]{
        20711});
        arr[55] = new ResolvedBinding(new IndexComparer(64050), EntryFlags.Mapped, new int[1]{
        20813});
        arr[56] = new ResolvedBinding(new IndexComparer(64051), EntryFlags.Mapped, new int[1]{
        21193});
        arr[57] = new ResolvedBinding(new IndexComparer(64052), EntryFlags.Mapped, new int[1]{
        21220});
        arr[58] = new ResolvedBinding(new IndexComparer(64053), EntryFlags.Mapped, new int[1]{
        21329});
        arr[59] = new ResolvedBinding(new IndexComparer(64054), EntryFlags.Mapped, new int[1]{
        21917});
        arr[60] = new ResolvedBinding(new IndexComparer(64055), EntryFlags.Mapped, new int[1]{
        22022});
        arr[61] = new ResolvedBinding(new IndexComparer(64056), EntryFlags.Mapped, new int[1]{
        22120});
        arr[62] = new ResolvedBinding(new IndexComparer(64057), EntryFlags.Mapped, new int[1]{
        22592});
        arr[63] = new ResolvedBinding(new IndexComparer(64058), EntryFlags.Mapped, new int[1]{
        22696});
        arr[64] = new ResolvedBinding(new IndexComparer(64059), EntryFlags.Mapped, new int[1]{
        23652});
        // 64060 maps to 23662, the same target as key 12076 in CharacterClassTable.
        arr[65] = new ResolvedBinding(new IndexComparer(64060), EntryFlags.Mapped, new int[1]{
        23662});
        arr[66] = new ResolvedBinding(new IndexComparer(64061), EntryFlags.Mapped, new int[1]{
        24724});
        arr[67] = new ResolvedBinding(new IndexComparer(64062), EntryFlags.Mapped, new int[1]{
        24936});
        arr[68] = new ResolvedBinding(new IndexComparer(64063), EntryFlags.Mapped, new int[1]{
        24974});
        arr[69] = new ResolvedBinding(new IndexComparer(64064), EntryFlags.Mapped, new int[1]{
        25074});
        arr[70] = new ResolvedBinding(new IndexComparer(64065), EntryFlags.Mapped, new int[1]{
        25935});
        arr[71] = new ResolvedBinding(new IndexComparer(64066), EntryFlags.Mapped, new int[1]{
        26082});
        arr[72] = new ResolvedBinding(new IndexComparer(64067), EntryFlags.Mapped, new int[1]{
        26257});
        arr[73] = new ResolvedBinding(new IndexComparer(64068), EntryFlags.Mapped, new int[1]{
        26757});
        arr[74] = new ResolvedBinding(new IndexComparer(64069), EntryFlags.Mapped, new int[1]{
        28023});
        arr[75] = new ResolvedBinding(new IndexComparer(64070), EntryFlags.Mapped, new int[1]{
        28186});
        arr[76] = new ResolvedBinding(new IndexComparer(64071), EntryFlags.Mapped, new int[1]{
        28450});
        arr[77] = new ResolvedBinding(new IndexComparer(64072), EntryFlags.Mapped, new int[1]{
        29038});
        arr[78] = new ResolvedBinding(new IndexComparer(64073), EntryFlags.Mapped, new int[1]{
        29227});
        arr[79] = new ResolvedBinding(new IndexComparer(64074), EntryFlags.Mapped, new int[1]{
        29730});
        arr[80] = new ResolvedBinding(new IndexComparer(64075), EntryFlags.Mapped, new int[1]{
        30865});
        arr[81] = new ResolvedBinding(new IndexComparer(64076), EntryFlags.Mapped, new int[1]{
        31038});
        arr[82] = new ResolvedBinding(new IndexComparer(64077), EntryFlags.Mapped, new int[1]{
        31049});
        // Neighbouring keys can map to targets in reverse order: 64077 gives 31049 but 64078 gives
        // 31048, so sorting by target would not keep key order.
        arr[83] = new ResolvedBinding(new IndexComparer(64078), EntryFlags.Mapped, new int[1]{
        31048});
        arr[84] = new ResolvedBinding(new IndexComparer(64079), EntryFlags.Mapped, new int[1]{
        31056});
        arr[85] = new ResolvedBinding(new IndexComparer(64080), EntryFlags.Mapped, new int[1]{
        31062});
        arr[86] = new ResolvedBinding(new IndexComparer(64081), EntryFlags.Mapped, new int[1]{
        31069});
        arr[87] = new ResolvedBinding(new IndexComparer(64082), EntryFlags.Mapped, new int[1]{
        31117});
        arr[88] = new ResolvedBinding(new IndexComparer(64083), EntryFlags.Mapped, new int[1]{
        31118});
        arr[89] = new ResolvedBinding(new IndexComparer(64084), EntryFlags.Mapped, new int[1]{
        31296});
        arr[90] = new ResolvedBinding(new IndexComparer(64085), EntryFlags.Mapped, new int[1]{
        31361});
        arr[91] = new ResolvedBinding(new IndexComparer(64086), EntryFlags.Mapped, new int[1]{
        31680});
        arr[92] = new ResolvedBinding(new IndexComparer(64087), EntryFlags.Mapped, new int[1]{
        32244});
        arr[93] = new ResolvedBinding(new IndexComparer(64088), EntryFlags.Mapped, new int[1]{
        32265});
        arr[94] = new ResolvedBinding(new IndexComparer(64089), EntryFlags.Mapped, new int[1]{
        32321});
        arr[95] = new ResolvedBinding(new IndexComparer(64090), EntryFlags.Mapped, new int[1]{
        32626});
        arr[96] = new ResolvedBinding(new IndexComparer(64091), EntryFlags.Mapped, new int[1]{
        32773});
        arr[97] = new ResolvedBinding(new IndexComparer(64092), EntryFlags.Mapped, new int[1]{
        33261});
        // The only Mapped range in either table: both 64093 and 64094 map to 33401.
        arr[98] = new ResolvedBinding(new RangeValidator(64093, 64094), EntryFlags.Mapped, new int[1]{
        33401});
        // The last entry, 64095 mapping to 33879, closes the span. Any key beyond it needs the
        // array grown past 100.
        arr[99] = new ResolvedBinding(new IndexComparer(64095), EntryFlags.Mapped, new int[1]{
        33879});
        // Each call returns a newly built array holding new entries.
        return arr;
    }
}
