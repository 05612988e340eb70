/// <summary>
/// XORs an integer into a byte array at an offset, lowest byte first. For example, XorInt32 with
/// 0x0102 changes buffer[offset] by 0x02 and the next byte by 0x01. XorInt32Bounded stops at the
/// end of the array instead of throwing.
/// </summary>
internal static class XorHelpers
{
    public static void XorInt32(byte[] buffer, int offset, int value)
    {
        for (int index = 0; index < 4; ++index)
            buffer[offset++] ^= (byte)(value >> index * 8);
    }
    public static void XorInt32Bounded(byte[] buffer, int offset, int value)
    {
        for (int index = 0; index < 4; ++index)
        {
            if (offset >= buffer.Length)
                break;
            buffer[offset++] ^= (byte)(value >> index * 8);
        }
    }
    public static void XorInt64(byte[] buffer, int offset, long value)
    {
        for (int index = 0; index < 8; ++index)
            buffer[offset++] ^= (byte)(value >> index * 8);
    }
}
