/// <summary>
/// Sixty-six static readonly lookup arrays, Table01 to Table66, shared by every user because the
/// class is static and holds one copy of each. They mix byte, sbyte, short and int elements. Many
/// are jagged, with up to four levels for Table06 and Table09 and three for Table19, Table53 and
/// Table64, so inner arrays may differ in length and bounds must be checked per row rather than
/// assumed. Table11 in CodecTables is the only true rectangular array across both table classes.
/// Readonly fixes only the field references, not the elements, so writing an entry changes it for
/// all decoders.
/// </summary>
internal static class DecoderTables
{
	public static readonly byte[] Table01;
	public static readonly byte[] Table02;
	public static readonly byte[] Table03;
	public static readonly short[] Table04;
	public static readonly short[] Table05;
	public static readonly byte[][][][] Table06;
	public static readonly sbyte[][] Table07;
	public static readonly byte[][] Table08;
	public static readonly byte[][][][] Table09;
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
