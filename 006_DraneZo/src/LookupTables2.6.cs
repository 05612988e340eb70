/// <summary>
/// Static readonly lookup arrays of mixed element types, including a jagged byte array and a
/// two-dimensional short array; readonly fixes only each array reference, so any code with access
/// can still write the elements.
/// </summary>
internal static class LookupTables2
{
    public static readonly double[] DoubleValues;
    public static readonly double[] DoubleWeights;
    public static readonly byte[] ByteValues;
    public static readonly byte[][] ByteRows;
    public static readonly byte[] ByteTable;
    public static readonly sbyte[][] SByteRows;
    public static readonly sbyte[] SByteValues;
    public static readonly byte[] ByteBuffer;
    public static readonly byte[] ByteData;
    public static readonly short[] ShortValues;
    public static readonly short[,] ShortMatrix;
}
