/// <summary>
/// Declares 66 static readonly lookup tables with byte, sbyte, short and int elements, some flat
/// and some jagged up to four levels deep. Readonly fixes each array reference once the type is
/// initialized, but the elements stay writable. All users share the same arrays, so a write through
/// one reference is seen by every other user.
/// </summary>
internal static class CodeTables
{
	public static readonly byte[] CodeTable01;

	public static readonly byte[] CodeTable02;

	public static readonly byte[] CodeTable03;

	public static readonly short[] CodeTable04;

	public static readonly short[] CodeTable05;

	/// <summary>
	/// Four-level jagged array: subarrays at each level can differ in length, so each index must be
	/// bounded by the Length of the array it indexes at that level.
	/// </summary>
	public static readonly byte[][][][] CodeTable06;

	/// <summary>
	/// sbyte elements run from -128 to 127, unlike the byte tables' 0 to 255, so mixing the two
	/// without sign extension changes negative values.
	/// </summary>
	public static readonly sbyte[][] CodeTable07;

	public static readonly byte[][] CodeTable08;

	public static readonly byte[][][][] CodeTable09;

	public static readonly byte[] CodeTable10;

	public static readonly byte[] CodeTable11;

	public static readonly byte[] CodeTable12;

	public static readonly byte[] CodeTable13;

	public static readonly byte[] CodeTable14;

	public static readonly byte[] CodeTable15;

	public static readonly byte[][] CodeTable16;

	public static readonly sbyte[][] CodeTable17;

	public static readonly sbyte[][] CodeTable18;

	public static readonly byte[][][] CodeTable19;

	public static readonly sbyte[][] CodeTable20;

	public static readonly byte[] CodeTable21;

	public static readonly sbyte[][] CodeTable22;

	public static readonly sbyte[][] CodeTable23;

	/// <summary>
	/// The only jagged table with int elements; the other int tables are flat arrays.
	/// </summary>
	public static readonly int[][] CodeTable24;

	public static readonly byte[][] CodeTable25;

	public static readonly byte[] CodeTable26;

	public static readonly byte[] CodeTable27;

	public static readonly byte[][] CodeTable28;

	public static readonly byte[][] CodeTable29;

	public static readonly byte[] CodeTable30;

	public static readonly int[] CodeTable31;

	public static readonly byte[] CodeTable32;

	public static readonly byte[] CodeTable33;

	public static readonly byte[] CodeTable34;

	public static readonly byte[] CodeTable35;

	public static readonly byte[] CodeTable36;

	public static readonly byte[] CodeTable37;

	public static readonly byte[][] CodeTable38;

	public static readonly byte[][] CodeTable39;

	public static readonly byte[][] CodeTable40;

	public static readonly int[] CodeTable41;

	public static readonly int[] CodeTable42;

	public static readonly int[] CodeTable43;

	public static readonly byte[] CodeTable44;

	public static readonly byte[] CodeTable45;

	public static readonly short[] CodeTable46;

	public static readonly byte[][] CodeTable47;

	public static readonly byte[] CodeTable48;

	public static readonly byte[] CodeTable49;

	public static readonly short[] CodeTable50;

	public static readonly short[] CodeTable51;

	public static readonly short[] CodeTable52;

	/// <summary>
	/// The only short table nested three levels; the other short tables are flat or two-level.
	/// </summary>
	public static readonly short[][][] CodeTable53;

	public static readonly short[] CodeTable54;

	public static readonly byte[] CodeTable55;

	public static readonly byte[] CodeTable56;

	public static readonly byte[] CodeTable57;

	public static readonly byte[] CodeTable58;

	public static readonly byte[] CodeTable59;

	public static readonly byte[] CodeTable60;

	public static readonly short[][] CodeTable61;

	public static readonly byte[][] CodeTable62;

	public static readonly byte[] CodeTable63;

	public static readonly byte[][][] CodeTable64;

	public static readonly int[] CodeTable65;

	public static readonly int[] CodeTable66;
}
