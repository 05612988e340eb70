/// <summary>
/// Holds shared lookup tables as static readonly arrays of bytes, signed bytes, shorts and ints,
/// from flat arrays up to four levels deep. Because the fields are static readonly, each reference
/// can be set only while the type initializes, and every caller then shares the same arrays.
/// Readonly protects only the reference, not the elements, so a write through any caller changes
/// the table for all of them. The multi-level tables are jagged, which means each inner array can
/// have its own length and needs its own bounds check before it is indexed.
/// </summary>
internal static class CodecTables {
    public static readonly byte[] ByteTableA;
    public static readonly byte[] ByteTableB;
    public static readonly byte[] ByteTableC;
    public static readonly short[] ShortTableA;
    public static readonly short[] ShortTableB;
    public static readonly byte[][][][] ByteTable4DA;
    public static readonly sbyte[][] SByteTable2DA;
    public static readonly byte[][] ByteTable2DA;
    public static readonly byte[][][][] ByteTable4DB;
    public static readonly byte[] ByteTableD;
    public static readonly byte[] ByteTableE;
    public static readonly byte[] ByteTableF;
    public static readonly byte[] ByteTableG;
    public static readonly byte[] ByteTableH;
    public static readonly byte[] ByteTableI;
    public static readonly byte[][] ByteTable2DB;
    public static readonly sbyte[][] SByteTable2DB;
    public static readonly sbyte[][] SByteTable2DC;
    public static readonly byte[][][] ByteTable3DA;
    public static readonly sbyte[][] SByteTable2DD;
    public static readonly byte[] ByteTableJ;
    public static readonly sbyte[][] SByteTable2DE;
    public static readonly sbyte[][] SByteTable2DF;
    public static readonly int[][] IntTable2DA;
    public static readonly byte[][] ByteTable2DC;
    public static readonly byte[] ByteTableK;
    public static readonly byte[] ByteTableL;
    public static readonly byte[][] ByteTable2DD;
    public static readonly byte[][] ByteTable2DE;
    public static readonly byte[] ByteTableM;
    public static readonly int[] IntTableA;
    public static readonly byte[] ByteTableN;
    public static readonly byte[] ByteTableO;
    public static readonly byte[] ByteTableP;
    public static readonly byte[] ByteTableQ;
    public static readonly byte[] ByteTableR;
    public static readonly byte[] ByteTableS;
    public static readonly byte[][] ByteTable2DF;
    public static readonly byte[][] ByteTable2DG;
    public static readonly byte[][] ByteTable2DH;
    public static readonly int[] IntTableB;
    public static readonly int[] IntTableC;
    public static readonly int[] IntTableD;
    public static readonly byte[] ByteTableT;
    public static readonly byte[] ByteTableU;
    public static readonly short[] ShortTableC;
    public static readonly byte[][] ByteTable2DI;
    public static readonly byte[] ByteTableV;
    public static readonly byte[] ByteTableW;
    public static readonly short[] ShortTableD;
    public static readonly short[] ShortTableE;
    public static readonly short[] ShortTableF;
    public static readonly short[][][] ShortTable3DA;
    public static readonly short[] ShortTableG;
    public static readonly byte[] ByteTableX;
    public static readonly byte[] ByteTableY;
    public static readonly byte[] ByteTableZ;
    public static readonly byte[] ByteTableAA;
    public static readonly byte[] ByteTableAB;
    public static readonly byte[] ByteTableAC;
    public static readonly short[][] ShortTable2DA;
    public static readonly byte[][] ByteTable2DJ;
    public static readonly byte[] ByteTableAD;
    public static readonly byte[][][] ByteTable3DB;
    public static readonly int[] IntTableE;
    public static readonly int[] IntTableF;
}
