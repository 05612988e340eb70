/// <summary>
/// Keeps only the top byte of value and clears the low 24 bits, so 0x12345678 becomes 0x12000000.
/// </summary>
internal static class BitMasks2
{
	public static int MaskHighByte(int value)
	{
		return value & -16777216;
	}
}
