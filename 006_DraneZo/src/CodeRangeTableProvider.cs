/// <summary>
/// Supplies a fixed table of 100 entries that together cover every index from 12181 to 12588
/// inclusive. Each entry tags a single index or an inclusive span with an EntryFlags category, and
/// Mapped or DisallowedStd3Mapped entries also carry one or two replacement values. The class is
/// made of one override of a method declared by RangeTableBase, and it passes itself to that base
/// as the type argument. Single indexes use IndexComparer and spans use RangeValidator, so one
/// entry can stand for many indexes: 12449–12542 covers 94 in a single line.
/// </summary>
internal sealed class CodeRangeTableProvider : RangeTableBase<CodeRangeTableProvider>
{
	/// <summary>
	/// Each call builds and returns a new array. The entries run in ascending order with no gaps
	/// and no overlaps. The first 65 are the single indexes 12181 through 12245, each Mapped to one
	/// value. The rest mix single indexes and spans and end with 12549–12588. Adding, removing or
	/// splitting entries must keep that order and coverage. The declared size of 100 must also
	/// change with them, because C# rejects an array initializer whose element count differs from
	/// the stated length.
	/// </summary>
	protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
	{
		// To read the table, find the entry whose index or span holds the value. 12300 lies in
		// 12296–12329, which is Valid with JoiningType2.Nv8, while 12330 starts the next span and
		// is Valid without it. Replacement values may be given as separate int arguments or as an
		// int array, as the entry for 12288 does with one element. 12447 carries the two values
		// 12424 and 12426. A replacement can fall inside the table itself: 12342 maps to 12306,
		// which lies in the Valid span 12296–12329. Disallowed entries, such as the three spans
		// from 12246 to 12287, carry no values.
		return new ResolvedBinding[100]
		{
			new ResolvedBinding(new IndexComparer(12181), EntryFlags.Mapped, 35895),
			new ResolvedBinding(new IndexComparer(12182), EntryFlags.Mapped, 35910),
			new ResolvedBinding(new IndexComparer(12183), EntryFlags.Mapped, 35925),
			new ResolvedBinding(new IndexComparer(12184), EntryFlags.Mapped, 35960),
			new ResolvedBinding(new IndexComparer(12185), EntryFlags.Mapped, 35997),
			new ResolvedBinding(new IndexComparer(12186), EntryFlags.Mapped, 36196),
			new ResolvedBinding(new IndexComparer(12187), EntryFlags.Mapped, 36208),
			new ResolvedBinding(new IndexComparer(12188), EntryFlags.Mapped, 36275),
			new ResolvedBinding(new IndexComparer(12189), EntryFlags.Mapped, 36523),
			new ResolvedBinding(new IndexComparer(12190), EntryFlags.Mapped, 36554),
			new ResolvedBinding(new IndexComparer(12191), EntryFlags.Mapped, 36763),
			new ResolvedBinding(new IndexComparer(12192), EntryFlags.Mapped, 36784),
			new ResolvedBinding(new IndexComparer(12193), EntryFlags.Mapped, 36789),
			new ResolvedBinding(new IndexComparer(12194), EntryFlags.Mapped, 37009),
			new ResolvedBinding(new IndexComparer(12195), EntryFlags.Mapped, 37193),
			new ResolvedBinding(new IndexComparer(12196), EntryFlags.Mapped, 37318),
			new ResolvedBinding(new IndexComparer(12197), EntryFlags.Mapped, 37324),
			new ResolvedBinding(new IndexComparer(12198), EntryFlags.Mapped, 37329),
			new ResolvedBinding(new IndexComparer(12199), EntryFlags.Mapped, 38263),
			new ResolvedBinding(new IndexComparer(12200), EntryFlags.Mapped, 38272),
			new ResolvedBinding(new IndexComparer(12201), EntryFlags.Mapped, 38428),
			new ResolvedBinding(new IndexComparer(12202), EntryFlags.Mapped, 38582),
			new ResolvedBinding(new IndexComparer(12203), EntryFlags.Mapped, 38585),
			new ResolvedBinding(new IndexComparer(12204), EntryFlags.Mapped, 38632),
			new ResolvedBinding(new IndexComparer(12205), EntryFlags.Mapped, 38737),
			new ResolvedBinding(new IndexComparer(12206), EntryFlags.Mapped, 38750),
			new ResolvedBinding(new IndexComparer(12207), EntryFlags.Mapped, 38754),
			new ResolvedBinding(new IndexComparer(12208), EntryFlags.Mapped, 38761),
			new ResolvedBinding(new IndexComparer(12209), EntryFlags.Mapped, 38859),
			new ResolvedBinding(new IndexComparer(12210), EntryFlags.Mapped, 38893),
			new ResolvedBinding(new IndexComparer(12211), EntryFlags.Mapped, 38899),
			new ResolvedBinding(new IndexComparer(12212), EntryFlags.Mapped, 38913),
			new ResolvedBinding(new IndexComparer(12213), EntryFlags.Mapped, 39080),
			new ResolvedBinding(new IndexComparer(12214), EntryFlags.Mapped, 39131),
			new ResolvedBinding(new IndexComparer(12215), EntryFlags.Mapped, 39135),
			new ResolvedBinding(new IndexComparer(12216), EntryFlags.Mapped, 39318),
			new ResolvedBinding(new IndexComparer(12217), EntryFlags.Mapped, 39321),
			new ResolvedBinding(new IndexComparer(12218), EntryFlags.Mapped, 39340),
			new ResolvedBinding(new IndexComparer(12219), EntryFlags.Mapped, 39592),
			new ResolvedBinding(new IndexComparer(12220), EntryFlags.Mapped, 39640),
			new ResolvedBinding(new IndexComparer(12221), EntryFlags.Mapped, 39647),
			new ResolvedBinding(new IndexComparer(12222), EntryFlags.Mapped, 39717),
			new ResolvedBinding(new IndexComparer(12223), EntryFlags.Mapped, 39727),
			new ResolvedBinding(new IndexComparer(12224), EntryFlags.Mapped, 39730),
			new ResolvedBinding(new IndexComparer(12225), EntryFlags.Mapped, 39740),
			new ResolvedBinding(new IndexComparer(12226), EntryFlags.Mapped, 39770),
			new ResolvedBinding(new IndexComparer(12227), EntryFlags.Mapped, 40165),
			new ResolvedBinding(new IndexComparer(12228), EntryFlags.Mapped, 40565),
			new ResolvedBinding(new IndexComparer(12229), EntryFlags.Mapped, 40575),
			new ResolvedBinding(new IndexComparer(12230), EntryFlags.Mapped, 40613),
			new ResolvedBinding(new IndexComparer(12231), EntryFlags.Mapped, 40635),
			new ResolvedBinding(new IndexComparer(12232), EntryFlags.Mapped, 40643),
			new ResolvedBinding(new IndexComparer(12233), EntryFlags.Mapped, 40653),
			new ResolvedBinding(new IndexComparer(12234), EntryFlags.Mapped, 40657),
			new ResolvedBinding(new IndexComparer(12235), EntryFlags.Mapped, 40697),
			new ResolvedBinding(new IndexComparer(12236), EntryFlags.Mapped, 40701),
			new ResolvedBinding(new IndexComparer(12237), EntryFlags.Mapped, 40718),
			new ResolvedBinding(new IndexComparer(12238), EntryFlags.Mapped, 40723),
			new ResolvedBinding(new IndexComparer(12239), EntryFlags.Mapped, 40736),
			new ResolvedBinding(new IndexComparer(12240), EntryFlags.Mapped, 40763),
			new ResolvedBinding(new IndexComparer(12241), EntryFlags.Mapped, 40778),
			new ResolvedBinding(new IndexComparer(12242), EntryFlags.Mapped, 40786),
			new ResolvedBinding(new IndexComparer(12243), EntryFlags.Mapped, 40845),
			new ResolvedBinding(new IndexComparer(12244), EntryFlags.Mapped, 40860),
			new ResolvedBinding(new IndexComparer(12245), EntryFlags.Mapped, 40864),
			new ResolvedBinding(new RangeValidator(12246, 12271), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(12272, 12283), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(12284, 12287), EntryFlags.Disallowed),
			new ResolvedBinding(new IndexComparer(12288), EntryFlags.DisallowedStd3Mapped, new int[1] { 32 }),
			new ResolvedBinding(new IndexComparer(12289), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12290), EntryFlags.Mapped, 46),
			new ResolvedBinding(new RangeValidator(12291, 12292), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(12293, 12295), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(12296, 12329), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(12330, 12333), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(12334, 12341), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12342), EntryFlags.Mapped, 12306),
			new ResolvedBinding(new IndexComparer(12343), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12344), EntryFlags.Mapped, 21313),
			new ResolvedBinding(new IndexComparer(12345), EntryFlags.Mapped, 21316),
			new ResolvedBinding(new IndexComparer(12346), EntryFlags.Mapped, 21317),
			new ResolvedBinding(new IndexComparer(12347), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12348), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(12349), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12350), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12351), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new IndexComparer(12352), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(12353, 12436), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(12437, 12438), EntryFlags.Valid),
			new ResolvedBinding(new RangeValidator(12439, 12440), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(12441, 12442), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(12443), EntryFlags.DisallowedStd3Mapped, 32, 12441),
			new ResolvedBinding(new IndexComparer(12444), EntryFlags.DisallowedStd3Mapped, 32, 12442),
			new ResolvedBinding(new RangeValidator(12445, 12446), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(12447), EntryFlags.Mapped, 12424, 12426),
			new ResolvedBinding(new IndexComparer(12448), EntryFlags.Valid, JoiningType2.Nv8),
			new ResolvedBinding(new RangeValidator(12449, 12542), EntryFlags.Valid),
			new ResolvedBinding(new IndexComparer(12543), EntryFlags.Mapped, 12467, 12488),
			new ResolvedBinding(new RangeValidator(12544, 12548), EntryFlags.Disallowed),
			new ResolvedBinding(new RangeValidator(12549, 12588), EntryFlags.Valid)
		};
	}
}
