/// <summary>
/// Static holder of shared tables of several element types, including a jagged array and a
/// two-dimensional grid. readonly fixes only each array reference, so any code can still change the
/// elements.
/// </summary>
internal static class CodeTables
{
	public static readonly double[] Coefficients;

	public static readonly double[] Weights;

	public static readonly byte[] Buffer;

	public static readonly byte[][] ByteBuffers;

	public static readonly byte[] AuxBuffer;

	public static readonly sbyte[][] SignedBuffers;

	public static readonly sbyte[] SignedBuffer;

	public static readonly byte[] AuxBytes;

	public static readonly byte[] Bytes;

	public static readonly short[] Shorts;

	public static readonly short[,] ShortGrid;
}
