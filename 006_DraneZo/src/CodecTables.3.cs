/// <summary>
/// Holds static, read-only references to arrays of byte, sbyte, short and int, ranging from flat
/// arrays to jagged arrays nested four levels deep. Because the fields are static, each array is
/// one instance shared by every caller in the process. The readonly modifier only fixes which array
/// each field refers to, and elements at every nested level stay writable, so any code that writes
/// an element changes it for all readers. Jagged levels may differ in length from row to row, so
/// bounds have to be taken from each row, not from the first.
/// </summary>
internal static class CodecTables
{
    public static readonly byte[] ByteTableA01;
    public static readonly byte[] ByteTableA02;
    public static readonly byte[] ByteTableA03;
    public static readonly short[] ShortTableA01;
    public static readonly short[] ShortTableA02;
    public static readonly byte[][][][] ByteTensorA01;
    public static readonly sbyte[][] SByteTableA01;
    public static readonly byte[][] ByteTableA04;
    public static readonly byte[][][][] ByteTensorA02;
    public static readonly byte[] ByteTableA05;
    public static readonly byte[] ByteTableA06;
    public static readonly byte[] ByteTableA07;
    public static readonly byte[] ByteTableA08;
    public static readonly byte[] ByteTableA09;
    public static readonly byte[] ByteTableA10;
    public static readonly byte[][] ByteTableA11;
    public static readonly sbyte[][] SByteTableA02;
    public static readonly sbyte[][] SByteTableA03;
    public static readonly byte[][][] ByteTensorA03;
    public static readonly sbyte[][] SByteTableA04;
    public static readonly byte[] ByteTableA12;
    public static readonly sbyte[][] SByteTableA05;
    public static readonly sbyte[][] SByteTableA06;
    public static readonly int[][] IntTableA01;
    public static readonly byte[][] ByteTableA13;
    public static readonly byte[] ByteTableA14;
    public static readonly byte[] ByteTableA15;
    public static readonly byte[][] ByteTableA16;
    public static readonly byte[][] ByteTableA17;
    public static readonly byte[] ByteTableA18;
    public static readonly int[] IntTableA02;
    public static readonly byte[] ByteTableA19;
    public static readonly byte[] ByteTableA20;
    public static readonly byte[] ByteTableA21;
    public static readonly byte[] ByteTableA22;
    public static readonly byte[] ByteTableA23;
    public static readonly byte[] ByteTableA24;
    public static readonly byte[][] ByteTableA25;
    public static readonly byte[][] ByteTableA26;
    public static readonly byte[][] ByteTableA27;
    public static readonly int[] IntTableA03;
    public static readonly int[] IntTableA04;
    public static readonly int[] IntTableA05;
    public static readonly byte[] ByteTableA28;
    public static readonly byte[] ByteTableA29;
    public static readonly short[] ShortTableA03;
    public static readonly byte[][] ByteTableA30;
    public static readonly byte[] ByteTableA31;
    public static readonly byte[] ByteTableA32;
    public static readonly short[] ShortTableA04;
    public static readonly short[] ShortTableA05;
    public static readonly short[] ShortTableA06;
    public static readonly short[][][] ShortTensorA01;
    public static readonly short[] ShortTableA07;
    public static readonly byte[] ByteTableA33;
    public static readonly byte[] ByteTableA34;
    public static readonly byte[] ByteTableA35;
    public static readonly byte[] ByteTableA36;
    public static readonly byte[] ByteTableA37;
    public static readonly byte[] ByteTableA38;
    public static readonly short[][] ShortTableA08;
    public static readonly byte[][] ByteTableA39;
    public static readonly byte[] ByteTableA40;
    public static readonly byte[][][] ByteTensorA04;
    public static readonly int[] IntTableA06;
    public static readonly int[] IntTableA07;
}
