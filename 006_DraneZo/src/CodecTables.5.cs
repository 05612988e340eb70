/// <summary>
/// Eleven static readonly lookup arrays of doubles, bytes, signed bytes and shorts, including
/// jagged and two-dimensional forms; readonly fixes only the array references, so element writes
/// stay visible to every reader.
/// </summary>
internal static class CodecTables
{
	public static readonly double[] Table01;
	public static readonly double[] Table02;
	public static readonly byte[] Table03;
	public static readonly byte[][] Table04;
	public static readonly byte[] Table05;
	public static readonly sbyte[][] Table06;
	public static readonly sbyte[] Table07;
	public static readonly byte[] Table08;
	public static readonly byte[] Table09;
	public static readonly short[] Table10;
	public static readonly short[,] Table11;
}
