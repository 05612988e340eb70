/// <summary>
/// Static readonly tables of doubles, bytes, sbytes and shorts; ShortGrid01 is a rectangular
/// two-dimensional array indexed as [i, j] rather than jagged.
/// </summary>
static class MathTables
{
    public static readonly double[] DoubleTable01;
    public static readonly double[] DoubleTable02;
    public static readonly byte[] ByteTable01;
    public static readonly byte[][] ByteJagged01;
    public static readonly byte[] ByteTable02;
    public static readonly sbyte[][] SByteJagged01;
    public static readonly sbyte[] SByteTable01;
    public static readonly byte[] ByteTable03;
    public static readonly byte[] ByteTable04;
    public static readonly short[] ShortTable01;
    public static readonly short[,] ShortGrid01;
}
