/// <summary>
/// Supplies RangeTableBase with a fixed table of code-point entries. Each entry pairs a single
/// value (IndexComparer) or a range given by its two bounds (RangeValidator) with a status flag
/// and, depending on the status, a joining type or a replacement sequence. The entries rise from
/// 0x1F618 to 0x2F81D. Each entry starts one past the previous entry's upper bound, so every value
/// in that span falls in exactly one entry. The class passes itself as the base's type argument.
/// </summary>
internal sealed class UnicodeRangeTable : RangeTableBase<UnicodeRangeTable> {
	/// <summary>
	/// Allocates and returns a new 100-element array on every call, so a caller that changes the
	/// returned array does not affect later calls. Whether the result is kept between calls is left
	/// to RangeTableBase. When editing the table, keep the entries ascending and gap-free and keep
	/// the declared length equal to the number of entries, or the initializer will not compile.
	/// </summary>
	protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f() {
		// There are four entry shapes. Valid with JoiningType2.None is used up to 0x1F9C0. Valid
		// with no joining type is used for the ranges from 0x20000 to 0x2CEA1. Disallowed takes no
		// third argument. Mapped carries a one-element int array of replacement values. Each
		// trailing comment is the entry's start in decimal: 0x1F61C to 0x1F61E covers three
		// values, 128540 to 128542, so the next comment reads 128543. Neighbouring entries with
		// identical flags, such as the four single Valid entries at the top, stay as separate
		// entries. Mapped targets such as 131362 are above 0xFFFF, so turning them into a .NET
		// string needs a surrogate pair.
		return new ResolvedBinding[100] {
			new ResolvedBinding(new IndexComparer(0x1F618), EntryFlags.Valid, JoiningType2.None), // 128536
			new ResolvedBinding(new IndexComparer(0x1F619), EntryFlags.Valid, JoiningType2.None), // 128537
			new ResolvedBinding(new IndexComparer(0x1F61A), EntryFlags.Valid, JoiningType2.None), // 128538
			new ResolvedBinding(new IndexComparer(0x1F61B), EntryFlags.Valid, JoiningType2.None), // 128539
			new ResolvedBinding(new RangeValidator(0x1F61C, 0x1F61E), EntryFlags.Valid, JoiningType2.None), // 128540
			new ResolvedBinding(new IndexComparer(0x1F61F), EntryFlags.Valid, JoiningType2.None), // 128543
			new ResolvedBinding(new RangeValidator(0x1F620, 0x1F625), EntryFlags.Valid, JoiningType2.None), // 128544
			new ResolvedBinding(new RangeValidator(0x1F626, 0x1F627), EntryFlags.Valid, JoiningType2.None), // 128550
			new ResolvedBinding(new RangeValidator(0x1F628, 0x1F62B), EntryFlags.Valid, JoiningType2.None), // 128552
			new ResolvedBinding(new IndexComparer(0x1F62C), EntryFlags.Valid, JoiningType2.None), // 128556
			new ResolvedBinding(new IndexComparer(0x1F62D), EntryFlags.Valid, JoiningType2.None), // 128557
			new ResolvedBinding(new RangeValidator(0x1F62E, 0x1F62F), EntryFlags.Valid, JoiningType2.None), // 128558
			new ResolvedBinding(new RangeValidator(0x1F630, 0x1F633), EntryFlags.Valid, JoiningType2.None), // 128560
			new ResolvedBinding(new IndexComparer(0x1F634), EntryFlags.Valid, JoiningType2.None), // 128564
			new ResolvedBinding(new RangeValidator(0x1F635, 0x1F640), EntryFlags.Valid, JoiningType2.None), // 128565
			new ResolvedBinding(new RangeValidator(0x1F641, 0x1F642), EntryFlags.Valid, JoiningType2.None), // 128577
			new ResolvedBinding(new RangeValidator(0x1F643, 0x1F644), EntryFlags.Valid, JoiningType2.None), // 128579
			new ResolvedBinding(new RangeValidator(0x1F645, 0x1F64F), EntryFlags.Valid, JoiningType2.None), // 128581
			new ResolvedBinding(new RangeValidator(0x1F650, 0x1F67F), EntryFlags.Valid, JoiningType2.None), // 128592
			new ResolvedBinding(new RangeValidator(0x1F680, 0x1F6C5), EntryFlags.Valid, JoiningType2.None), // 128640
			new ResolvedBinding(new RangeValidator(0x1F6C6, 0x1F6CF), EntryFlags.Valid, JoiningType2.None), // 128710
			new ResolvedBinding(new IndexComparer(0x1F6D0), EntryFlags.Valid, JoiningType2.None), // 128720
			new ResolvedBinding(new RangeValidator(0x1F6D1, 0x1F6D2), EntryFlags.Valid, JoiningType2.None), // 128721
			new ResolvedBinding(new RangeValidator(0x1F6D3, 0x1F6DF), EntryFlags.Disallowed), // 128723
			new ResolvedBinding(new RangeValidator(0x1F6E0, 0x1F6EC), EntryFlags.Valid, JoiningType2.None), // 128736
			new ResolvedBinding(new RangeValidator(0x1F6ED, 0x1F6EF), EntryFlags.Disallowed), // 128749
			new ResolvedBinding(new RangeValidator(0x1F6F0, 0x1F6F3), EntryFlags.Valid, JoiningType2.None), // 128752
			new ResolvedBinding(new RangeValidator(0x1F6F4, 0x1F6F6), EntryFlags.Valid, JoiningType2.None), // 128756
			new ResolvedBinding(new RangeValidator(0x1F6F7, 0x1F6FF), EntryFlags.Disallowed), // 128759
			new ResolvedBinding(new RangeValidator(0x1F700, 0x1F773), EntryFlags.Valid, JoiningType2.None), // 128768
			new ResolvedBinding(new RangeValidator(0x1F774, 0x1F77F), EntryFlags.Disallowed), // 128884
			new ResolvedBinding(new RangeValidator(0x1F780, 0x1F7D4), EntryFlags.Valid, JoiningType2.None), // 128896
			new ResolvedBinding(new RangeValidator(0x1F7D5, 0x1F7FF), EntryFlags.Disallowed), // 128981
			new ResolvedBinding(new RangeValidator(0x1F800, 0x1F80B), EntryFlags.Valid, JoiningType2.None), // 129024
			new ResolvedBinding(new RangeValidator(0x1F80C, 0x1F80F), EntryFlags.Disallowed), // 129036
			new ResolvedBinding(new RangeValidator(0x1F810, 0x1F847), EntryFlags.Valid, JoiningType2.None), // 129040
			new ResolvedBinding(new RangeValidator(0x1F848, 0x1F84F), EntryFlags.Disallowed), // 129096
			new ResolvedBinding(new RangeValidator(0x1F850, 0x1F859), EntryFlags.Valid, JoiningType2.None), // 129104
			new ResolvedBinding(new RangeValidator(0x1F85A, 0x1F85F), EntryFlags.Disallowed), // 129114
			new ResolvedBinding(new RangeValidator(0x1F860, 0x1F887), EntryFlags.Valid, JoiningType2.None), // 129120
			new ResolvedBinding(new RangeValidator(0x1F888, 0x1F88F), EntryFlags.Disallowed), // 129160
			new ResolvedBinding(new RangeValidator(0x1F890, 0x1F8AD), EntryFlags.Valid, JoiningType2.None), // 129168
			new ResolvedBinding(new RangeValidator(0x1F8AE, 0x1F90F), EntryFlags.Disallowed), // 129198
			new ResolvedBinding(new RangeValidator(0x1F910, 0x1F918), EntryFlags.Valid, JoiningType2.None), // 129296
			new ResolvedBinding(new RangeValidator(0x1F919, 0x1F91E), EntryFlags.Valid, JoiningType2.None), // 129305
			new ResolvedBinding(new IndexComparer(0x1F91F), EntryFlags.Disallowed), // 129311
			new ResolvedBinding(new RangeValidator(0x1F920, 0x1F927), EntryFlags.Valid, JoiningType2.None), // 129312
			new ResolvedBinding(new RangeValidator(0x1F928, 0x1F92F), EntryFlags.Disallowed), // 129320
			new ResolvedBinding(new IndexComparer(0x1F930), EntryFlags.Valid, JoiningType2.None), // 129328
			new ResolvedBinding(new RangeValidator(0x1F931, 0x1F932), EntryFlags.Disallowed), // 129329
			new ResolvedBinding(new RangeValidator(0x1F933, 0x1F93E), EntryFlags.Valid, JoiningType2.None), // 129331
			new ResolvedBinding(new IndexComparer(0x1F93F), EntryFlags.Disallowed), // 129343
			new ResolvedBinding(new RangeValidator(0x1F940, 0x1F94B), EntryFlags.Valid, JoiningType2.None), // 129344
			new ResolvedBinding(new RangeValidator(0x1F94C, 0x1F94F), EntryFlags.Disallowed), // 129356
			new ResolvedBinding(new RangeValidator(0x1F950, 0x1F95E), EntryFlags.Valid, JoiningType2.None), // 129360
			new ResolvedBinding(new RangeValidator(0x1F95F, 0x1F97F), EntryFlags.Disallowed), // 129375
			new ResolvedBinding(new RangeValidator(0x1F980, 0x1F984), EntryFlags.Valid, JoiningType2.None), // 129408
			new ResolvedBinding(new RangeValidator(0x1F985, 0x1F991), EntryFlags.Valid, JoiningType2.None), // 129413
			new ResolvedBinding(new RangeValidator(0x1F992, 0x1F9BF), EntryFlags.Disallowed), // 129426
			new ResolvedBinding(new IndexComparer(0x1F9C0), EntryFlags.Valid, JoiningType2.None), // 129472
			new ResolvedBinding(new RangeValidator(0x1F9C1, 0x1FFFD), EntryFlags.Disallowed), // 129473
			new ResolvedBinding(new RangeValidator(0x1FFFE, 0x1FFFF), EntryFlags.Disallowed), // 131070
			new ResolvedBinding(new RangeValidator(0x20000, 0x2A6D6), EntryFlags.Valid), // 131072
			new ResolvedBinding(new RangeValidator(0x2A6D7, 0x2A6FF), EntryFlags.Disallowed), // 173783
			new ResolvedBinding(new RangeValidator(0x2A700, 0x2B734), EntryFlags.Valid), // 173824
			new ResolvedBinding(new RangeValidator(0x2B735, 0x2B73F), EntryFlags.Disallowed), // 177973
			new ResolvedBinding(new RangeValidator(0x2B740, 0x2B81D), EntryFlags.Valid), // 177984
			new ResolvedBinding(new RangeValidator(0x2B81E, 0x2B81F), EntryFlags.Disallowed), // 178206
			new ResolvedBinding(new RangeValidator(0x2B820, 0x2CEA1), EntryFlags.Valid), // 178208
			new ResolvedBinding(new RangeValidator(0x2CEA2, 0x2F7FF), EntryFlags.Disallowed), // 183970
			new ResolvedBinding(new IndexComparer(0x2F800), EntryFlags.Mapped, new int[] { 20029 }), // 194560
			new ResolvedBinding(new IndexComparer(0x2F801), EntryFlags.Mapped, new int[] { 20024 }), // 194561
			new ResolvedBinding(new IndexComparer(0x2F802), EntryFlags.Mapped, new int[] { 20033 }), // 194562
			new ResolvedBinding(new IndexComparer(0x2F803), EntryFlags.Mapped, new int[] { 131362 }), // 194563
			new ResolvedBinding(new IndexComparer(0x2F804), EntryFlags.Mapped, new int[] { 20320 }), // 194564
			new ResolvedBinding(new IndexComparer(0x2F805), EntryFlags.Mapped, new int[] { 20398 }), // 194565
			new ResolvedBinding(new IndexComparer(0x2F806), EntryFlags.Mapped, new int[] { 20411 }), // 194566
			new ResolvedBinding(new IndexComparer(0x2F807), EntryFlags.Mapped, new int[] { 20482 }), // 194567
			new ResolvedBinding(new IndexComparer(0x2F808), EntryFlags.Mapped, new int[] { 20602 }), // 194568
			new ResolvedBinding(new IndexComparer(0x2F809), EntryFlags.Mapped, new int[] { 20633 }), // 194569
			new ResolvedBinding(new IndexComparer(0x2F80A), EntryFlags.Mapped, new int[] { 20711 }), // 194570
			new ResolvedBinding(new IndexComparer(0x2F80B), EntryFlags.Mapped, new int[] { 20687 }), // 194571
			new ResolvedBinding(new IndexComparer(0x2F80C), EntryFlags.Mapped, new int[] { 13470 }), // 194572
			new ResolvedBinding(new IndexComparer(0x2F80D), EntryFlags.Mapped, new int[] { 132666 }), // 194573
			new ResolvedBinding(new IndexComparer(0x2F80E), EntryFlags.Mapped, new int[] { 20813 }), // 194574
			new ResolvedBinding(new IndexComparer(0x2F80F), EntryFlags.Mapped, new int[] { 20820 }), // 194575
			new ResolvedBinding(new IndexComparer(0x2F810), EntryFlags.Mapped, new int[] { 20836 }), // 194576
			new ResolvedBinding(new IndexComparer(0x2F811), EntryFlags.Mapped, new int[] { 20855 }), // 194577
			new ResolvedBinding(new IndexComparer(0x2F812), EntryFlags.Mapped, new int[] { 132380 }), // 194578
			new ResolvedBinding(new IndexComparer(0x2F813), EntryFlags.Mapped, new int[] { 13497 }), // 194579
			new ResolvedBinding(new IndexComparer(0x2F814), EntryFlags.Mapped, new int[] { 20839 }), // 194580
			new ResolvedBinding(new IndexComparer(0x2F815), EntryFlags.Mapped, new int[] { 20877 }), // 194581
			new ResolvedBinding(new IndexComparer(0x2F816), EntryFlags.Mapped, new int[] { 132427 }), // 194582
			new ResolvedBinding(new IndexComparer(0x2F817), EntryFlags.Mapped, new int[] { 20887 }), // 194583
			new ResolvedBinding(new IndexComparer(0x2F818), EntryFlags.Mapped, new int[] { 20900 }), // 194584
			new ResolvedBinding(new IndexComparer(0x2F819), EntryFlags.Mapped, new int[] { 20172 }), // 194585
			new ResolvedBinding(new IndexComparer(0x2F81A), EntryFlags.Mapped, new int[] { 20908 }), // 194586
			new ResolvedBinding(new IndexComparer(0x2F81B), EntryFlags.Mapped, new int[] { 20917 }), // 194587
			new ResolvedBinding(new IndexComparer(0x2F81C), EntryFlags.Mapped, new int[] { 168415 }), // 194588
			new ResolvedBinding(new IndexComparer(0x2F81D), EntryFlags.Mapped, new int[] { 20981 }), // 194589
		};
	}
}
