/// <summary>
/// Keeps only the top eight bits of an int and clears the low 24 bits.
/// </summary>
internal static class BitMasks
{
    public static int MaskHighByte(int value)
    {
        return value & -16777216;
    }
}
