/// <summary>
/// Sixty-six static readonly arrays, Table1 to Table66, with byte, sbyte, short or int elements,
/// some flat and some jagged up to four levels deep. Because the fields are readonly, each
/// reference can be assigned only in a field initializer or a static constructor. Readonly does not
/// freeze contents, though: any code that can see the class can still overwrite an element. In the
/// jagged fields, such as Table6 and Table9 of type byte[][][][], every inner array carries its own
/// length, so an index that is valid for one row proves nothing about another.
/// </summary>
static class CodeTables
{
    public static readonly byte[] Table1;
    public static readonly byte[] Table2;
    public static readonly byte[] Table3;
    public static readonly short[] Table4;
    public static readonly short[] Table5;
    public static readonly byte[][][][] Table6;
    public static readonly sbyte[][] Table7;
    public static readonly byte[][] Table8;
    public static readonly byte[][][][] Table9;
    public static readonly byte[] Table10;
    public static readonly byte[] Table11;
    public static readonly byte[] Table12;
    public static readonly byte[] Table13;
    public static readonly byte[] Table14;
    public static readonly byte[] Table15;
    public static readonly byte[][] Table16;
    public static readonly sbyte[][] Table17;
    public static readonly sbyte[][] Table18;
    public static readonly byte[][][] Table19;
    public static readonly sbyte[][] Table20;
    public static readonly byte[] Table21;
    public static readonly sbyte[][] Table22;
    public static readonly sbyte[][] Table23;
    public static readonly int[][] Table24;
    public static readonly byte[][] Table25;
    public static readonly byte[] Table26;
    public static readonly byte[] Table27;
    public static readonly byte[][] Table28;
    public static readonly byte[][] Table29;
    public static readonly byte[] Table30;
    public static readonly int[] Table31;
    public static readonly byte[] Table32;
    public static readonly byte[] Table33;
    public static readonly byte[] Table34;
    public static readonly byte[] Table35;
    public static readonly byte[] Table36;
    public static readonly byte[] Table37;
    public static readonly byte[][] Table38;
    public static readonly byte[][] Table39;
    public static readonly byte[][] Table40;
    public static readonly int[] Table41;
    public static readonly int[] Table42;
    public static readonly int[] Table43;
    public static readonly byte[] Table44;
    public static readonly byte[] Table45;
    public static readonly short[] Table46;
    public static readonly byte[][] Table47;
    public static readonly byte[] Table48;
    public static readonly byte[] Table49;
    public static readonly short[] Table50;
    public static readonly short[] Table51;
    public static readonly short[] Table52;
    public static readonly short[][][] Table53;
    public static readonly short[] Table54;
    public static readonly byte[] Table55;
    public static readonly byte[] Table56;
    public static readonly byte[] Table57;
    public static readonly byte[] Table58;
    public static readonly byte[] Table59;
    public static readonly byte[] Table60;
    public static readonly short[][] Table61;
    public static readonly byte[][] Table62;
    public static readonly byte[] Table63;
    public static readonly byte[][][] Table64;
    public static readonly int[] Table65;
    public static readonly int[] Table66;
}
