/// <summary>
/// Static class of shared readonly tables: double, byte, sbyte and short arrays, byte and sbyte
/// jagged arrays, and one rectangular short matrix. Readonly fixes the references but not the
/// contents.
/// </summary>
internal static class SampleTables
{
	public static readonly double[] DoubleTableA;
	public static readonly double[] DoubleTableB;
	public static readonly byte[] ByteTableA;
	public static readonly byte[][] ByteJaggedTable;
	public static readonly byte[] ByteTableB;
	public static readonly sbyte[][] SByteJaggedTable;
	public static readonly sbyte[] SByteTable;
	public static readonly byte[] ByteTableC;
	public static readonly byte[] ByteTableD;
	public static readonly short[] ShortTable;
	public static readonly short[,] ShortMatrix;
}
