/// <summary>
/// A static holder of shared lookup tables in byte, sbyte, short and int element types, shaped as
/// flat arrays and as jagged arrays up to four levels deep. Every field is public static readonly,
/// so all code in the program reads the same array instances.
/// </summary>
static class LookupTables
{
    /// <summary>
    /// readonly fixes only the array reference: element writes would still succeed, and every
    /// reader would see them because these arrays are shared static state.
    /// </summary>
    public static readonly byte[] ByteTable01;
    public static readonly byte[] ByteTable02;
    public static readonly byte[] ByteTable03;
    public static readonly short[] ShortTable01;
    public static readonly short[] ShortTable02;
    /// <summary>
    /// A four-level jagged array, indexed as ByteCube01[a][b][c][d]; each level is a separate
    /// array, so inner lengths can differ between rows.
    /// </summary>
    public static readonly byte[][][][] ByteCube01;
    /// <summary>
    /// sbyte elements range from -128 to 127, unlike the 0 to 255 range of the byte tables.
    /// </summary>
    public static readonly sbyte[][] SByteJagged01;
    public static readonly byte[][] ByteJagged01;
    public static readonly byte[][][][] ByteCube02;
    public static readonly byte[] ByteTable04;
    public static readonly byte[] ByteTable05;
    public static readonly byte[] ByteTable06;
    public static readonly byte[] ByteTable07;
    public static readonly byte[] ByteTable08;
    public static readonly byte[] ByteTable09;
    public static readonly byte[][] ByteJagged02;
    public static readonly sbyte[][] SByteJagged02;
    public static readonly sbyte[][] SByteJagged03;
    /// <summary>
    /// A three-level jagged byte array, indexed as ByteJagged03[a][b][c].
    /// </summary>
    public static readonly byte[][][] ByteJagged03;
    public static readonly sbyte[][] SByteJagged04;
    public static readonly byte[] ByteTable10;
    public static readonly sbyte[][] SByteJagged05;
    public static readonly sbyte[][] SByteJagged06;
    /// <summary>
    /// Jagged int rows; each inner array carries its own length, so bounds must be checked per row.
    /// </summary>
    public static readonly int[][] IntJagged01;
    public static readonly byte[][] ByteJagged04;
    public static readonly byte[] ByteTable11;
    public static readonly byte[] ByteTable12;
    public static readonly byte[][] ByteJagged05;
    public static readonly byte[][] ByteJagged06;
    public static readonly byte[] ByteTable13;
    public static readonly int[] IntTable01;
    public static readonly byte[] ByteTable14;
    public static readonly byte[] ByteTable15;
    public static readonly byte[] ByteTable16;
    public static readonly byte[] ByteTable17;
    public static readonly byte[] ByteTable18;
    public static readonly byte[] ByteTable19;
    public static readonly byte[][] ByteJagged07;
    public static readonly byte[][] ByteJagged08;
    public static readonly byte[][] ByteJagged09;
    public static readonly int[] IntTable02;
    public static readonly int[] IntTable03;
    public static readonly int[] IntTable04;
    public static readonly byte[] ByteTable20;
    public static readonly byte[] ByteTable21;
    public static readonly short[] ShortTable03;
    public static readonly byte[][] ByteJagged10;
    public static readonly byte[] ByteTable22;
    public static readonly byte[] ByteTable23;
    public static readonly short[] ShortTable04;
    public static readonly short[] ShortTable05;
    public static readonly short[] ShortTable06;
    /// <summary>
    /// A three-level jagged short array, indexed as ShortCube01[a][b][c].
    /// </summary>
    public static readonly short[][][] ShortCube01;
    public static readonly short[] ShortTable07;
    public static readonly byte[] ByteTable24;
    public static readonly byte[] ByteTable25;
    public static readonly byte[] ByteTable26;
    public static readonly byte[] ByteTable27;
    public static readonly byte[] ByteTable28;
    public static readonly byte[] ByteTable29;
    public static readonly short[][] ShortJagged01;
    public static readonly byte[][] ByteJagged11;
    public static readonly byte[] ByteTable30;
    public static readonly byte[][][] ByteCube03;
    public static readonly int[] IntTable05;
    public static readonly int[] IntTable06;
}
