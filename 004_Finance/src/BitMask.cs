/// <summary>
/// Keeps only the top byte of an int: 0x12345678 becomes 0x12000000.
/// </summary>
internal static class BitMask
{
    public static int MaskHighByte(int value)
    {
        return value & unchecked((int)0xFF000000);
    }
}
