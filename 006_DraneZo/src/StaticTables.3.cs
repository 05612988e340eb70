/// <summary>
/// Static holder of eleven shared lookup arrays: two double arrays, four byte arrays, one sbyte
/// array, jagged byte and sbyte arrays, one short array and a two-dimensional short grid. readonly
/// only fixes which array each field refers to, so elements can still be written, and any write is
/// shared by every user of the class.
/// </summary>
internal static class StaticTables
{
    public static readonly double[] DoubleTableA;

    public static readonly double[] DoubleTableB;

    public static readonly byte[] ByteTableA;

    public static readonly byte[][] ByteTableJagged;

    public static readonly byte[] ByteTableB;

    public static readonly sbyte[][] SByteTableJagged;

    public static readonly sbyte[] SByteTableA;

    public static readonly byte[] ByteTableC;

    public static readonly byte[] ByteTableD;

    public static readonly short[] ShortTableA;

    public static readonly short[,] ShortTableGrid;
}
