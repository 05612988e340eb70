/// <summary>
/// Static holder for sixty-six shared lookup arrays with byte, sbyte, short or int elements, either
/// flat or jagged up to four levels deep. Each field is static readonly, so its reference cannot be
/// reassigned once type initialization finishes. The elements inside stay writable by any code in
/// the assembly. All readers share the same instances, so writing one element changes it for every
/// caller.
/// </summary>
internal static class CodeTables
{
    public static readonly byte[] LookupTable01;
    public static readonly byte[] LookupTable02;
    public static readonly byte[] LookupTable03;
    /// <summary>
    /// short elements span -32768 to 32767 and widen to int when used in arithmetic.
    /// </summary>
    public static readonly short[] LookupTable04;
    public static readonly short[] LookupTable05;
    /// <summary>
    /// Jagged four levels deep: each level is its own array object, so inner arrays can differ in
    /// length, and a read indexes as [i][j][k][l].
    /// </summary>
    public static readonly byte[][][][] LookupTable06;
    /// <summary>
    /// sbyte elements are signed, from -128 to 127, unlike the 0 to 255 range of the byte tables.
    /// </summary>
    public static readonly sbyte[][] LookupTable07;
    public static readonly byte[][] LookupTable08;
    public static readonly byte[][][][] LookupTable09;
    public static readonly byte[] LookupTable10;
    public static readonly byte[] LookupTable11;
    public static readonly byte[] LookupTable12;
    public static readonly byte[] LookupTable13;
    public static readonly byte[] LookupTable14;
    public static readonly byte[] LookupTable15;
    public static readonly byte[][] LookupTable16;
    public static readonly sbyte[][] LookupTable17;
    public static readonly sbyte[][] LookupTable18;
    public static readonly byte[][][] LookupTable19;
    public static readonly sbyte[][] LookupTable20;
    public static readonly byte[] LookupTable21;
    public static readonly sbyte[][] LookupTable22;
    public static readonly sbyte[][] LookupTable23;
    /// <summary>
    /// Jagged int table: each row is a separate int array, indexed as [row][column].
    /// </summary>
    public static readonly int[][] LookupTable24;
    public static readonly byte[][] LookupTable25;
    public static readonly byte[] LookupTable26;
    public static readonly byte[] LookupTable27;
    public static readonly byte[][] LookupTable28;
    public static readonly byte[][] LookupTable29;
    public static readonly byte[] LookupTable30;
    public static readonly int[] LookupTable31;
    public static readonly byte[] LookupTable32;
    public static readonly byte[] LookupTable33;
    public static readonly byte[] LookupTable34;
    public static readonly byte[] LookupTable35;
    public static readonly byte[] LookupTable36;
    public static readonly byte[] LookupTable37;
    public static readonly byte[][] LookupTable38;
    public static readonly byte[][] LookupTable39;
    public static readonly byte[][] LookupTable40;
    public static readonly int[] LookupTable41;
    public static readonly int[] LookupTable42;
    public static readonly int[] LookupTable43;
    public static readonly byte[] LookupTable44;
    public static readonly byte[] LookupTable45;
    public static readonly short[] LookupTable46;
    public static readonly byte[][] LookupTable47;
    public static readonly byte[] LookupTable48;
    public static readonly byte[] LookupTable49;
    public static readonly short[] LookupTable50;
    public static readonly short[] LookupTable51;
    public static readonly short[] LookupTable52;
    /// <summary>
    /// Three-level jagged short table, indexed as [i][j][k].
    /// </summary>
    public static readonly short[][][] LookupTable53;
    public static readonly short[] LookupTable54;
    public static readonly byte[] LookupTable55;
    public static readonly byte[] LookupTable56;
    public static readonly byte[] LookupTable57;
    public static readonly byte[] LookupTable58;
    public static readonly byte[] LookupTable59;
    public static readonly byte[] LookupTable60;
    public static readonly short[][] LookupTable61;
    public static readonly byte[][] LookupTable62;
    public static readonly byte[] LookupTable63;
    public static readonly byte[][][] LookupTable64;
    public static readonly int[] LookupTable65;
    public static readonly int[] LookupTable66;
}
