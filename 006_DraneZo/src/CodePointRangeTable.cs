/// <summary>
/// Supplies a fixed table of 38 integer keys and key spans, each tagged with an EntryFlags value,
/// to the RangeTableBase it derives from. The entries are listed in ascending order, and each one
/// starts one above where the previous one ends, from 195100 up to 1114111. Single keys use
/// IndexComparer and spans use RangeValidator.
/// </summary>
internal sealed class CodePointRangeTable : RangeTableBase<CodePointRangeTable>
{
	/// <summary>
	/// Returns a newly allocated array on every call, and the declared length of 38 has to equal
	/// the number of initializers below.
	/// </summary>
	protected override ResolvedBinding[] CreateEntries()
	{
		// Only the first two entries are Mapped and carry a third argument, 40763 and 173568. The
		// span 917760 to 917999 is the only Ignored entry, and every other entry is Disallowed.
		// Each span ends one below the next entry's start, as with 917503 followed by the single
		// key 917504, so moving one bound means moving its neighbour too, or a gap or overlap
		// appears.
		return new ResolvedBinding[38]
		{
			new ResolvedBinding(new IndexComparer(195100), EntryFlags.Mapped, 40763),
			new ResolvedBinding(new IndexComparer(195101), EntryFlags.Mapped, 173568),
			new ResolvedBinding(new RangeValidator(195102, 196605), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(196606, 196607), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(196608, 262141), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(262142, 262143), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(262144, 327677), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(327678, 327679), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(327680, 393213), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(393214, 393215), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(393216, 458749), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(458750, 458751), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(458752, 524285), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(524286, 524287), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(524288, 589821), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(589822, 589823), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(589824, 655357), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(655358, 655359), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(655360, 720893), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(720894, 720895), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(720896, 786429), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(786430, 786431), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(786432, 851965), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(851966, 851967), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(851968, 917501), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(917502, 917503), EntryFlags.Disallowed),
			new ResolvedBinding(new IndexComparer(917504), EntryFlags.Disallowed),
			new ResolvedBinding(new IndexComparer(917505), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(917506, 917535), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(917536, 917631), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(917632, 917759), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(917760, 917999), EntryFlags.Ignored),
			new ResolvedBinding(new RangeValidator(918000, 983037), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(983038, 983039), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(983040, 1048573), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(1048574, 1048575), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(1048576, 1114109), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(1114110, 1114111), EntryFlags.Disallowed),
		};
	}
}
