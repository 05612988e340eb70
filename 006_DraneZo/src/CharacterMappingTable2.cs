/// <summary>
/// Supplies a lookup table that splits the integer values 6465 through 7493 into consecutive runs
/// and gives each run a status of Disallowed, Valid or Mapped. CreateBindings is the only member,
/// and it overrides the hook of RangeTableBase, which receives this class as its own type argument;
/// how the base class stores or searches the array is not decided here. Each ResolvedBinding pairs
/// a matcher with an EntryFlags status, and may add a JoiningType2 tag or, for Mapped entries, an
/// int array of replacement values. The matcher is a RangeValidator for a span or an IndexComparer
/// for a single value.
/// </summary>
internal sealed class CharacterMappingTable2 : RangeTableBase<CharacterMappingTable2>
{
	/// <summary>
	/// Builds and returns a new array on every call, so any caching is up to the caller. Entries
	/// run in ascending order with no gaps and no overlaps, because each start is the previous end
	/// plus one: 6465-6467 is followed by 6468-6469. This shows that both bounds of a
	/// RangeValidator are included. Adding or changing an entry therefore means shrinking or
	/// splitting its neighbours so the chain stays unbroken. Neighbouring entries may carry
	/// identical settings, such as 6528-6569 and 6570-6571, both Valid with no tag, so the entry
	/// count is not the number of distinct runs.
	/// </summary>
	protected override ResolvedBinding[] CreateBindings()
	{
		// Three constructor shapes appear: a matcher with a status alone, a matcher with a status
		// plus a JoiningType2 tag, and a matcher with Mapped plus a one-element int array. Nv8
		// appears only on Valid entries, and Xv8 appears only on 6618. A mapping can cover a whole
		// span, as with 7300-7301, where both values map to 1090, and several sources can share a
		// target, as 7468 and 7491 both map to 97. Inside the run of single Mapped values from
		// 7468 to 7493, the values 7471 and 7483 stay Valid, so that run is not uniform and each
		// value needs its own entry.
		return new ResolvedBinding[]
		{
			new ResolvedBinding(new RangeValidator(6465, 6467), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6468, 6469), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(6470, 6509), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6510, 6511), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6512, 6516), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6517, 6527), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6528, 6569), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6570, 6571), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6572, 6575), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6576, 6601), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6602, 6607), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6608, 6617), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(6618), EntryFlags.Valid, JoiningType2.Xv8),
			new ResolvedBinding(new RangeValidator(6619, 6621), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6622, 6623), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(6624, 6655), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(6656, 6683), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6684, 6685), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6686, 6687), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(6688, 6750), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(6751), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6752, 6780), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6781, 6782), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6783, 6793), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6794, 6799), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6800, 6809), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6810, 6815), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6816, 6822), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(6823), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6824, 6829), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(6830, 6831), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6832, 6845), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(6846), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(6847, 6911), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6912, 6987), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(6988, 6991), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(6992, 7001), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7002, 7018), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(7019, 7027), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7028, 7036), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(7037, 7039), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7040, 7082), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7083, 7085), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7086, 7097), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7098, 7103), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7104, 7155), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7156, 7163), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7164, 7167), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(7168, 7223), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7224, 7226), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7227, 7231), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(7232, 7241), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7242, 7244), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7245, 7293), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7294, 7295), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(7296), EntryFlags.Mapped, new int[] { 1074 }),
			new ResolvedBinding(new IndexComparer(7297), EntryFlags.Mapped, new int[] { 1076 }),
			new ResolvedBinding(new IndexComparer(7298), EntryFlags.Mapped, new int[] { 1086 }),
			new ResolvedBinding(new IndexComparer(7299), EntryFlags.Mapped, new int[] { 1089 }),
			new ResolvedBinding(new RangeValidator(7300, 7301), EntryFlags.Mapped, new int[] { 1090 }),
			new ResolvedBinding(new IndexComparer(7302), EntryFlags.Mapped, new int[] { 1098 }),
			new ResolvedBinding(new IndexComparer(7303), EntryFlags.Mapped, new int[] { 1123 }),
			new ResolvedBinding(new IndexComparer(7304), EntryFlags.Mapped, new int[] { 42571 }),
			new ResolvedBinding(new RangeValidator(7305, 7359), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7360, 7367), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(7368, 7375), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7376, 7378), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(7379), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(7380, 7410), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7411, 7414), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(7415), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7416, 7417), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(7418, 7423), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(7424, 7467), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(7468), EntryFlags.Mapped, new int[] { 97 }),
			new ResolvedBinding(new IndexComparer(7469), EntryFlags.Mapped, new int[] { 230 }),
			new ResolvedBinding(new IndexComparer(7470), EntryFlags.Mapped, new int[] { 98 }),
			new ResolvedBinding(new IndexComparer(7471), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(7472), EntryFlags.Mapped, new int[] { 100 }),
			new ResolvedBinding(new IndexComparer(7473), EntryFlags.Mapped, new int[] { 101 }),
			new ResolvedBinding(new IndexComparer(7474), EntryFlags.Mapped, new int[] { 477 }),
			new ResolvedBinding(new IndexComparer(7475), EntryFlags.Mapped, new int[] { 103 }),
			new ResolvedBinding(new IndexComparer(7476), EntryFlags.Mapped, new int[] { 104 }),
			new ResolvedBinding(new IndexComparer(7477), EntryFlags.Mapped, new int[] { 105 }),
			new ResolvedBinding(new IndexComparer(7478), EntryFlags.Mapped, new int[] { 106 }),
			new ResolvedBinding(new IndexComparer(7479), EntryFlags.Mapped, new int[] { 107 }),
			new ResolvedBinding(new IndexComparer(7480), EntryFlags.Mapped, new int[] { 108 }),
			new ResolvedBinding(new IndexComparer(7481), EntryFlags.Mapped, new int[] { 109 }),
			new ResolvedBinding(new IndexComparer(7482), EntryFlags.Mapped, new int[] { 110 }),
			new ResolvedBinding(new IndexComparer(7483), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(7484), EntryFlags.Mapped, new int[] { 111 }),
			new ResolvedBinding(new IndexComparer(7485), EntryFlags.Mapped, new int[] { 547 }),
			new ResolvedBinding(new IndexComparer(7486), EntryFlags.Mapped, new int[] { 112 }),
			new ResolvedBinding(new IndexComparer(7487), EntryFlags.Mapped, new int[] { 114 }),
			new ResolvedBinding(new IndexComparer(7488), EntryFlags.Mapped, new int[] { 116 }),
			new ResolvedBinding(new IndexComparer(7489), EntryFlags.Mapped, new int[] { 117 }),
			new ResolvedBinding(new IndexComparer(7490), EntryFlags.Mapped, new int[] { 119 }),
			new ResolvedBinding(new IndexComparer(7491), EntryFlags.Mapped, new int[] { 97 }),
			new ResolvedBinding(new IndexComparer(7492), EntryFlags.Mapped, new int[] { 592 }),
			new ResolvedBinding(new IndexComparer(7493), EntryFlags.Mapped, new int[] { 593 })
		};
	}
}
