/// <summary>
/// Exposes eleven static read-only array fields of numeric data, including jagged byte and sbyte
/// arrays and one two-dimensional short array.
/// </summary>
internal static class FontTables
{
	/// <summary>
	/// readonly fixes only the array references; the elements of every table stay writable.
	/// </summary>
	public static readonly double[] Widths;

	public static readonly double[] Heights;

	public static readonly byte[] Flags;

	public static readonly byte[][] Glyphs;

	public static readonly byte[] Ascents;

	public static readonly sbyte[][] Kerning;

	public static readonly sbyte[] Descents;

	public static readonly byte[] Encodings;

	public static readonly byte[] Ligatures;

	public static readonly short[] Offsets;

	public static readonly short[,] OffsetGrid;
}
