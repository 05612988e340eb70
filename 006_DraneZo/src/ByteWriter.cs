/// <summary>
/// Mixes integers into a byte array in little-endian order by XORing each byte into place rather
/// than overwriting it, so writing the same value twice at one offset restores the original bytes.
/// </summary>
internal static class ByteWriter
{
    public static void WriteInt32(byte[] buffer, int offset, int value)
    {
        for (int i = 0; i < 4; i++)
            buffer[offset++] ^= (byte)(value >> (i * 8));
    }

    public static void WriteInt32Bounded(byte[] buffer, int offset, int value)
    {
        for (int i = 0; i < 4; i++)
        {
            // Stops at the array end, so with length 10 and offset 8 only the two low bytes are
            // mixed in.
            if (offset >= buffer.Length)
                return;
            buffer[offset++] ^= (byte)(value >> (i * 8));
        }
    }

    public static void WriteInt64(byte[] buffer, int offset, long value)
    {
        for (int i = 0; i < 8; i++)
            buffer[offset++] ^= (byte)(value >> (i * 8));
    }
}
