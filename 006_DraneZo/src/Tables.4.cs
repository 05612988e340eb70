/// <summary>
/// Shared lookup arrays of doubles, bytes, signed bytes and shorts. readonly fixes each reference
/// but leaves the contents writable.
/// </summary>
internal static class Tables
{
    public static readonly double[] Values1;

    public static readonly double[] Values2;

    public static readonly byte[] Bytes1;

    /// <summary>
    /// Jagged rows, so each inner byte array can have its own length.
    /// </summary>
    public static readonly byte[][] ByteRows;

    public static readonly byte[] Bytes2;

    /// <summary>
    /// Jagged signed-byte rows, next to the flat SignedBytes array.
    /// </summary>
    public static readonly sbyte[][] SignedRows;

    public static readonly sbyte[] SignedBytes;

    public static readonly byte[] Bytes3;

    public static readonly byte[] Bytes4;

    public static readonly short[] Shorts;

    /// <summary>
    /// Rectangular array indexed with two subscripts, where every row has the same length.
    /// </summary>
    public static readonly short[,] ShortGrid;
}
