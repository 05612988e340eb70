/// <summary>
/// Holds read-only static tables of doubles, bytes, signed bytes and shorts, including jagged and
/// two-dimensional ones. Being readonly, the fields can be assigned only by a static initializer or
/// the static constructor.
/// </summary>
internal static class StaticTables {
    public static readonly double[] Coefficients1;
    public static readonly double[] Coefficients2;
    public static readonly byte[] ByteTable1;
    public static readonly byte[][] ByteTables;
    public static readonly byte[] ByteTable2;
    public static readonly sbyte[][] SignedTables;
    public static readonly sbyte[] SignedTable;
    public static readonly byte[] ByteTable3;
    public static readonly byte[] ByteTable4;
    public static readonly short[] ShortTable;
    public static readonly short[,] ShortMatrix;
}
