/*
 * Static lookup tables of doubles, bytes, signed bytes and shorts, including jagged and
 * two-dimensional forms; readonly fixes each array reference but not the array contents.
 */
using System.Runtime.CompilerServices;

internal static class LookupTables
{
	public static readonly double[] DoubleTableOne;

	public static readonly double[] DoubleTableTwo;

	public static readonly byte[] ByteTableOne;

	public static readonly byte[][] ByteTables;

	public static readonly byte[] ByteTableTwo;

	public static readonly sbyte[][] SByteTables;

	public static readonly sbyte[] SByteTable;

	public static readonly byte[] ByteTableThree;

	public static readonly byte[] ByteTableFour;

	public static readonly short[] ShortTable;

	public static readonly short[,] ShortGrid;
}
