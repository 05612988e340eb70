/// <summary>
/// Static holder of read-only tables: double weight arrays, byte lengths, masks, steps and a byte
/// table, nested byte and signed tables, signed values, a short array and a two-dimensional short
/// matrix.
/// </summary>
internal static class LookupTables
{
    public static readonly double[] Weights;
    public static readonly double[] SecondaryWeights;
    public static readonly byte[] Lengths;
    public static readonly byte[][] CodeTables;
    public static readonly byte[] Masks;
    public static readonly sbyte[][] SignedTables;
    public static readonly sbyte[] SignedValues;
    public static readonly byte[] Steps;
    public static readonly byte[] ByteTable;
    public static readonly short[] ShortTable;
    public static readonly short[,] ShortMatrix;
}
