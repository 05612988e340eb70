/// <summary>
/// Static holder of shared lookup tables of doubles, bytes, signed bytes and shorts, including
/// jagged and two-dimensional arrays. The readonly modifier fixes only the array references, so
/// individual elements can still be written.
/// </summary>
internal static class TableData
{
    public static readonly double[] Coefficients;
    public static readonly double[] Thresholds;
    public static readonly byte[] Bytes;
    public static readonly byte[][] ByteRows;
    public static readonly byte[] Masks;
    public static readonly sbyte[][] SignedRows;
    public static readonly sbyte[] SignedBytes;
    public static readonly byte[] Codes;
    public static readonly byte[] Offsets;
    public static readonly short[] Shorts;
    public static readonly short[,] ShortTable;
}
