/// <summary>
/// Static holder of shared lookup arrays of doubles, bytes, signed bytes and shorts, some jagged
/// and one two-dimensional. Because the fields are static readonly, the array references can be
/// assigned only during this class's static initialization, but the array contents remain writable.
/// </summary>
internal static class ConstantTables
{
    public static readonly double[] Coefficients;
    public static readonly double[] Scales;
    public static readonly byte[] Codes;
    public static readonly byte[][] CodeTables;
    public static readonly byte[] Indices;
    public static readonly sbyte[][] SignedTables;
    public static readonly sbyte[] SignedCodes;
    public static readonly byte[] Markers;
    public static readonly byte[] Flags;
    public static readonly short[] Offsets;
    public static readonly short[,] OffsetGrid;
}
