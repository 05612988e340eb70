/// <summary>
/// Splits one 32-bit int into its four bytes, lowest first, each masked to 0–255. For example,
/// 0x04030201 gives 1, 2, 3, and 4 as a HighByteKind.
/// </summary>
internal sealed class PackedBytes
{
    private int value;

    internal PackedBytes(int value)
    {
        this.value = value;
    }

    public int GetLowByte()
    {
        return value & 255;
    }

    public int GetSecondByte()
    {
        return value >> 8 & 255;
    }

    public int GetThirdByte()
    {
        return value >> 16 & 255;
    }

    internal HighByteKind GetHighByte()
    {
        return (HighByteKind)(value >> 24 & 255);
    }
}
