/// <summary>
/// Process-wide static readonly numeric tables of double, byte, sbyte and short arrays, including
/// jagged and two-dimensional forms. Readonly fixes only each array reference, not its elements, so
/// an element written by any caller is seen by every later reader.
/// </summary>
internal static class CodecTables
{
    public static readonly double[] DoubleTableA;

    public static readonly double[] DoubleTableB;

    public static readonly byte[] ByteTableA;

    public static readonly byte[][] ByteTables;

    public static readonly byte[] ByteTableB;

    public static readonly sbyte[][] SignedTables;

    public static readonly sbyte[] SignedTable;

    public static readonly byte[] ByteTableC;

    public static readonly byte[] ByteTableD;
    public static readonly short[] ShortTable;

    public static readonly short[,] ShortMatrix;
}
