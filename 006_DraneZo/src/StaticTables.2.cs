/// <summary>
/// Static readonly lookup arrays of double, byte, sbyte and short elements, including jagged byte
/// and sbyte tables and a two-dimensional short table. Readonly fixes only the array references, so
/// their elements stay writable.
/// </summary>
internal static class StaticTables
{
    public static readonly double[] DoubleTable0;
    public static readonly double[] DoubleTable1;
    public static readonly byte[] ByteTable0;
    public static readonly byte[][] ByteTables;
    public static readonly byte[] ByteTable1;
    public static readonly sbyte[][] SignedByteTables;
    public static readonly sbyte[] SignedByteTable;
    public static readonly byte[] ByteTable2;
    public static readonly byte[] ByteTable3;
    public static readonly short[] ShortTable;
    public static readonly short[,] ShortMatrix;
}
