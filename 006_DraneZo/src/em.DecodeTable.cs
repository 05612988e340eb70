/// <summary>
/// Holds one lookup table: a code array, an offsets array, and a bit count, shift amount and mask,
/// all stored exactly as the constructor receives them. Static fields hold two shared short arrays
/// and three shared tables.
/// </summary>
internal sealed class DecodeTable
{
    internal static short[] PrimaryShorts;
    internal static short[] SecondaryShorts;
    internal static DecodeTable FirstTable;
    internal static DecodeTable SecondTable;
    internal static DecodeTable ThirdTable;
    internal short[] Codes;
    internal int[] Offsets;
    internal int BitCount;
    internal int ShiftAmount;
    internal int Mask;

    internal DecodeTable(short[] codes, int[] offsets, int bitCount, int shiftAmount, int mask)
    {
        this.Codes = codes;
        this.Offsets = offsets;
        this.BitCount = bitCount;
        this.ShiftAmount = shiftAmount;
        this.Mask = mask;
    }
}
