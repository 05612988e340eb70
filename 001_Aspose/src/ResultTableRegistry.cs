/// <summary>
/// Static lookup from CustomKind to a prebuilt ShapeGeometry3, filled by the static constructor
/// before any Lookup runs. Register is private and called only for Heart, so Lookup on any other
/// kind reads an absent Hashtable key, which yields null.
/// </summary>
internal sealed class ResultTableRegistry
{
	private static System.Collections.Hashtable table;

	static ResultTableRegistry()
	{
		table = new System.Collections.Hashtable();
		// The Heart geometry has no dimensions, fourteen ColorStop entries, two ShapePath3
		// entries, a null fourth argument, one path and two bound pairs. The path's fourteen
		// coordinates split as two for MoveTo plus six for each CubicBezierTo, with none for
		// Close: 2 + 6 + 6 = 14.
		Register(CustomKind.Heart, new ShapeGeometry3(new Dimension[0], new ColorStop[14]
		{
			new ColorStop(StringTable.GetString(-300965867), BorderStyle.None, -27273042329602L, 49L, 48L, false),
			new ColorStop(StringTable.GetString(-300965767), BorderStyle.None, -27273042329602L, 10L, 48L, false),
			new ColorStop(StringTable.GetString(-301288831), BorderStyle.Solid, -27273042329606L, 0L, -27273042329612L, false),
			new ColorStop(StringTable.GetString(-301236449), BorderStyle.Solid, -27273042329606L, 0L, -27273042329613L, false),
			new ColorStop(StringTable.GetString(-300964306), BorderStyle.Solid, -27273042329606L, -27273042329613L, 0L, false),
			new ColorStop(StringTable.GetString(-300964315), BorderStyle.Solid, -27273042329606L, -27273042329612L, 0L, false),
			new ColorStop(StringTable.GetString(-301288712), BorderStyle.Solid, -27273042329609L, 0L, -27273042329622L, false),
			new ColorStop(StringTable.GetString(-300962435), BorderStyle.None, -27273042329602L, 1L, 6L, false),
			new ColorStop(StringTable.GetString(-300962444), BorderStyle.None, -27273042329602L, 5L, 6L, false),
			new ColorStop(StringTable.GetString(-300962461), BorderStyle.None, -27273042329603L, 2L, 3L, false),
			new ColorStop(StringTable.GetString(-300964324), BorderStyle.None, -27273042329603L, 1L, 3L, true),
			new ColorStop(StringTable.GetString(-300964342), BorderStyle.None, -27273042329603L, 1L, 4L, true),
			new ColorStop(StringTable.GetString(-300965064), BorderStyle.None, -27273042329601L, 3L, 4L, true),
			new ColorStop(StringTable.GetString(-300962492), BorderStyle.None, -27273042329601L, 1L, 4L, true)
		}, new ShapePath3[2]
		{
			new ShapePath3(-27273042329606L, -27273042329623L, -27273042329624L),
			new ShapePath3(-27273042329606L, -27273042329611L, -27273042329625L)
		}, null, new PathDefinition[1]
		{
			new PathDefinition(new FormulaOperator[4]
			{
				FormulaOperator.MoveTo,
				FormulaOperator.CubicBezierTo,
				FormulaOperator.CubicBezierTo,
				FormulaOperator.Close
			}, new long[14]
			{
				-27273042329606L,
				-27273042329623L,
				-27273042329616L,
				-27273042329618L,
				-27273042329617L,
				-27273042329623L,
				-27273042329606L,
				-27273042329611L,
				-27273042329614L,
				-27273042329623L,
				-27273042329615L,
				-27273042329618L,
				-27273042329606L,
				-27273042329623L
			}, 0L, 0L, ArcDirection.Normal, true, true)
		}, new BoundPair(-27273042329619L, -27273042329623L), new BoundPair(-27273042329620L, -27273042329621L)));
	}

	private static void Register(CustomKind kind, ShapeGeometry3 geometry)
	{
		// Hashtable.Add throws ArgumentException on a repeated key, so each kind can be registered
		// only once.
		table.Add(kind, geometry);
	}

	internal static ShapeGeometry3 Lookup(CustomKind kind)
	{
		return (ShapeGeometry3)table[kind];
	}
}
