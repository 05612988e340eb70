/// <summary>
/// Groups shared lookup arrays of several element types, including jagged byte and signed-byte
/// tables and a two-dimensional short matrix; each field is static readonly, so only this class's
/// initializer can assign it.
/// </summary>
internal static class CodecTables
{
	public static readonly double[] Coefficients = null;
	public static readonly double[] Weights = null;
	public static readonly byte[] Offsets = null;
	public static readonly byte[][] ByteTables = null;
	public static readonly byte[] Masks = null;
	public static readonly sbyte[][] SignedTables = null;
	public static readonly sbyte[] SignedValues = null;
	public static readonly byte[] Lengths = null;
	public static readonly byte[] Symbols = null;
	public static readonly short[] ShortValues = null;
	public static readonly short[,] Matrix = null;
}
