/// <summary>
/// Supplies RangeTableBase&lt;RangeTable47&gt; with 100 fixed bindings covering every integer key
/// from 64096 through 64196 in ascending order. All entries but one pair a single key, wrapped in
/// IndexComparer, with EntryFlags.Mapped and a target value; the one exception is a two-key
/// RangeValidator marked Disallowed. Each call to CreateBindings builds and returns a fresh array,
/// and the table holds no other state.
/// </summary>
internal sealed class RangeTable47 : RangeTableBase<RangeTable47>
{
    protected override ResolvedBinding[] CreateBindings()
    {
        // The length must match the assignments below: with fewer slots the write to a[99] throws
        // IndexOutOfRangeException, and with more the extra slots stay null.
        var a = new ResolvedBinding[100];
        // Up to index 13 each key is 64096 plus the index, so a[0] is key 64096 and a[13] is
        // 64109. Targets don't follow key order: a[0] to a[10] rise from 35088 to 38971, then
        // a[11] drops to 24693.
        a[0] = new ResolvedBinding(new IndexComparer(64096), EntryFlags.Mapped, 35088);
        a[1] = new ResolvedBinding(new IndexComparer(64097), EntryFlags.Mapped, 35222);
        a[2] = new ResolvedBinding(new IndexComparer(64098), EntryFlags.Mapped, 35585);
        a[3] = new ResolvedBinding(new IndexComparer(64099), EntryFlags.Mapped, 35641);
        a[4] = new ResolvedBinding(new IndexComparer(64100), EntryFlags.Mapped, 36051);
        a[5] = new ResolvedBinding(new IndexComparer(64101), EntryFlags.Mapped, 36104);
        a[6] = new ResolvedBinding(new IndexComparer(64102), EntryFlags.Mapped, 36790);
        a[7] = new ResolvedBinding(new IndexComparer(64103), EntryFlags.Mapped, 36920);
        a[8] = new ResolvedBinding(new IndexComparer(64104), EntryFlags.Mapped, 38627);
        a[9] = new ResolvedBinding(new IndexComparer(64105), EntryFlags.Mapped, 38911);
        a[10] = new ResolvedBinding(new IndexComparer(64106), EntryFlags.Mapped, 38971);
        a[11] = new ResolvedBinding(new IndexComparer(64107), EntryFlags.Mapped, 24693);
        // 148206 is the only target in the table above 65535; all other targets lie between 20006
        // and 38971, so a 16-bit type cannot hold this one.
        a[12] = new ResolvedBinding(new IndexComparer(64108), EntryFlags.Mapped, 148206);
        a[13] = new ResolvedBinding(new IndexComparer(64109), EntryFlags.Mapped, 33304);
        // The only range entry: RangeValidator covers 64110 and 64111 in a single slot, with
        // EntryFlags.Disallowed and no target. Because it takes two keys in one slot, every later
        // key sits one above 64096 plus its index.
        a[14] = new ResolvedBinding(new RangeValidator(64110, 64111), EntryFlags.Disallowed);
        // From here the key is 64097 plus the index, e.g. a[15] is 64112 and a[99] is 64196, which
        // is how 100 slots cover 101 keys. Inserting or removing an entry means renumbering every
        // later index.
        a[15] = new ResolvedBinding(new IndexComparer(64112), EntryFlags.Mapped, 20006);
        a[16] = new ResolvedBinding(new IndexComparer(64113), EntryFlags.Mapped, 20917);
        a[17] = new ResolvedBinding(new IndexComparer(64114), EntryFlags.Mapped, 20840);
        a[18] = new ResolvedBinding(new IndexComparer(64115), EntryFlags.Mapped, 20352);
        a[19] = new ResolvedBinding(new IndexComparer(64116), EntryFlags.Mapped, 20805);
        a[20] = new ResolvedBinding(new IndexComparer(64117), EntryFlags.Mapped, 20864);
        a[21] = new ResolvedBinding(new IndexComparer(64118), EntryFlags.Mapped, 21191);
        a[22] = new ResolvedBinding(new IndexComparer(64119), EntryFlags.Mapped, 21242);
        a[23] = new ResolvedBinding(new IndexComparer(64120), EntryFlags.Mapped, 21917);
        // Targets mostly rise from a[15] on, but not strictly: a[23] maps to 21917 and a[24] to
        // 21845, so the targets cannot be treated as a sorted list.
        a[24] = new ResolvedBinding(new IndexComparer(64121), EntryFlags.Mapped, 21845);
        a[25] = new ResolvedBinding(new IndexComparer(64122), EntryFlags.Mapped, 21913);
        a[26] = new ResolvedBinding(new IndexComparer(64123), EntryFlags.Mapped, 21986);
        a[27] = new ResolvedBinding(new IndexComparer(64124), EntryFlags.Mapped, 22618);
        a[28] = new ResolvedBinding(new IndexComparer(64125), EntryFlags.Mapped, 22707);
        a[29] = new ResolvedBinding(new IndexComparer(64126), EntryFlags.Mapped, 22852);
        a[30] = new ResolvedBinding(new IndexComparer(64127), EntryFlags.Mapped, 22868);
        a[31] = new ResolvedBinding(new IndexComparer(64128), EntryFlags.Mapped, 23138);
        a[32] = new ResolvedBinding(new IndexComparer(64129), EntryFlags.Mapped, 23336);
        a[33] = new ResolvedBinding(new IndexComparer(64130), EntryFlags.Mapped, 24274);
        a[34] = new ResolvedBinding(new IndexComparer(64131), EntryFlags.Mapped, 24281);
        a[35] = new ResolvedBinding(new IndexComparer(64132), EntryFlags.Mapped, 24425);
        a[36] = new ResolvedBinding(new IndexComparer(64133), EntryFlags.Mapped, 24493);
        a[37] = new ResolvedBinding(new IndexComparer(64134), EntryFlags.Mapped, 24792);
        a[38] = new ResolvedBinding(new IndexComparer(64135), EntryFlags.Mapped, 24910);
        a[39] = new ResolvedBinding(new IndexComparer(64136), EntryFlags.Mapped, 24840);
        a[40] = new ResolvedBinding(new IndexComparer(64137), EntryFlags.Mapped, 24974);
        a[41] = new ResolvedBinding(new IndexComparer(64138), EntryFlags.Mapped, 24928);
        a[42] = new ResolvedBinding(new IndexComparer(64139), EntryFlags.Mapped, 25074);
        a[43] = new ResolvedBinding(new IndexComparer(64140), EntryFlags.Mapped, 25140);
        a[44] = new ResolvedBinding(new IndexComparer(64141), EntryFlags.Mapped, 25540);
        a[45] = new ResolvedBinding(new IndexComparer(64142), EntryFlags.Mapped, 25628);
        a[46] = new ResolvedBinding(new IndexComparer(64143), EntryFlags.Mapped, 25682);
        a[47] = new ResolvedBinding(new IndexComparer(64144), EntryFlags.Mapped, 25942);
        a[48] = new ResolvedBinding(new IndexComparer(64145), EntryFlags.Mapped, 26228);
        a[49] = new ResolvedBinding(new IndexComparer(64146), EntryFlags.Mapped, 26391);
        a[50] = new ResolvedBinding(new IndexComparer(64147), EntryFlags.Mapped, 26395);
        a[51] = new ResolvedBinding(new IndexComparer(64148), EntryFlags.Mapped, 26454);
        a[52] = new ResolvedBinding(new IndexComparer(64149), EntryFlags.Mapped, 27513);
        a[53] = new ResolvedBinding(new IndexComparer(64150), EntryFlags.Mapped, 27578);
        a[54] = new ResolvedBinding(new IndexComparer(64151), EntryFlags.Mapped, 27969);
        a[55] = new ResolvedBinding(new IndexComparer(64152), EntryFlags.Mapped, 28379);
        a[56] = new ResolvedBinding(new IndexComparer(64153), EntryFlags.Mapped, 28363);
        a[57] = new ResolvedBinding(new IndexComparer(64154), EntryFlags.Mapped, 28450);
        a[58] = new ResolvedBinding(new IndexComparer(64155), EntryFlags.Mapped, 28702);
        a[59] = new ResolvedBinding(new IndexComparer(64156), EntryFlags.Mapped, 29038);
        // The largest drop in the later run: 30631 here, then 29237 at a[61]. Other steps down are
        // at a[39], a[41], a[56], a[73], a[90], a[92] and a[93].
        a[60] = new ResolvedBinding(new IndexComparer(64157), EntryFlags.Mapped, 30631);
        a[61] = new ResolvedBinding(new IndexComparer(64158), EntryFlags.Mapped, 29237);
        a[62] = new ResolvedBinding(new IndexComparer(64159), EntryFlags.Mapped, 29359);
        a[63] = new ResolvedBinding(new IndexComparer(64160), EntryFlags.Mapped, 29482);
        a[64] = new ResolvedBinding(new IndexComparer(64161), EntryFlags.Mapped, 29809);
        a[65] = new ResolvedBinding(new IndexComparer(64162), EntryFlags.Mapped, 29958);
        a[66] = new ResolvedBinding(new IndexComparer(64163), EntryFlags.Mapped, 30011);
        a[67] = new ResolvedBinding(new IndexComparer(64164), EntryFlags.Mapped, 30237);
        a[68] = new ResolvedBinding(new IndexComparer(64165), EntryFlags.Mapped, 30239);
        a[69] = new ResolvedBinding(new IndexComparer(64166), EntryFlags.Mapped, 30410);
        a[70] = new ResolvedBinding(new IndexComparer(64167), EntryFlags.Mapped, 30427);
        a[71] = new ResolvedBinding(new IndexComparer(64168), EntryFlags.Mapped, 30452);
        a[72] = new ResolvedBinding(new IndexComparer(64169), EntryFlags.Mapped, 30538);
        a[73] = new ResolvedBinding(new IndexComparer(64170), EntryFlags.Mapped, 30528);
        a[74] = new ResolvedBinding(new IndexComparer(64171), EntryFlags.Mapped, 30924);
        a[75] = new ResolvedBinding(new IndexComparer(64172), EntryFlags.Mapped, 31409);
        a[76] = new ResolvedBinding(new IndexComparer(64173), EntryFlags.Mapped, 31680);
        a[77] = new ResolvedBinding(new IndexComparer(64174), EntryFlags.Mapped, 31867);
        a[78] = new ResolvedBinding(new IndexComparer(64175), EntryFlags.Mapped, 32091);
        a[79] = new ResolvedBinding(new IndexComparer(64176), EntryFlags.Mapped, 32244);
        a[80] = new ResolvedBinding(new IndexComparer(64177), EntryFlags.Mapped, 32574);
        a[81] = new ResolvedBinding(new IndexComparer(64178), EntryFlags.Mapped, 32773);
        a[82] = new ResolvedBinding(new IndexComparer(64179), EntryFlags.Mapped, 33618);
        a[83] = new ResolvedBinding(new IndexComparer(64180), EntryFlags.Mapped, 33775);
        a[84] = new ResolvedBinding(new IndexComparer(64181), EntryFlags.Mapped, 34681);
        a[85] = new ResolvedBinding(new IndexComparer(64182), EntryFlags.Mapped, 35137);
        a[86] = new ResolvedBinding(new IndexComparer(64183), EntryFlags.Mapped, 35206);
        // 35222 is also the target of a[1], key 64097. Four targets repeat in this table, each
        // exactly twice: 35222 (a[1], a[87]), 35585 (a[2], a[91]), 35641 (a[3], a[94]) and 36104
        // (a[5], a[96]), so mapping back from a target to a key is not one-to-one.
        a[87] = new ResolvedBinding(new IndexComparer(64184), EntryFlags.Mapped, 35222);
        a[88] = new ResolvedBinding(new IndexComparer(64185), EntryFlags.Mapped, 35519);
        a[89] = new ResolvedBinding(new IndexComparer(64186), EntryFlags.Mapped, 35576);
        a[90] = new ResolvedBinding(new IndexComparer(64187), EntryFlags.Mapped, 35531);
        // Second use of 35585, shared with a[2] at key 64098.
        a[91] = new ResolvedBinding(new IndexComparer(64188), EntryFlags.Mapped, 35585);
        a[92] = new ResolvedBinding(new IndexComparer(64189), EntryFlags.Mapped, 35582);
        a[93] = new ResolvedBinding(new IndexComparer(64190), EntryFlags.Mapped, 35565);
        // Second use of 35641, shared with a[3] at key 64099.
        a[94] = new ResolvedBinding(new IndexComparer(64191), EntryFlags.Mapped, 35641);
        a[95] = new ResolvedBinding(new IndexComparer(64192), EntryFlags.Mapped, 35722);
        // Second use of 36104, shared with a[5] at key 64101.
        a[96] = new ResolvedBinding(new IndexComparer(64193), EntryFlags.Mapped, 36104);
        a[97] = new ResolvedBinding(new IndexComparer(64194), EntryFlags.Mapped, 36664);
        a[98] = new ResolvedBinding(new IndexComparer(64195), EntryFlags.Mapped, 36978);
        // a[99] fills the last slot, and its key 64196 ends the covered run.
        a[99] = new ResolvedBinding(new IndexComparer(64196), EntryFlags.Mapped, 37273);
        return a;
    }
}
