/// <summary>
/// Converts uint values to and from four bytes, least significant byte first; callers must leave
/// four bytes free from start.
/// </summary>
internal sealed class LittleEndianBytes
{

    private LittleEndianBytes()
    {
    }

    internal static void WriteUInt32LittleEndian(uint val, byte[] buff, int start)
    {
        // For 0x12345678 at start 0 this writes 78, 56, 34, 12 into bytes 0 to 3.
        buff[start] = (byte)val;
        buff[++start] = (byte)(val >> 8);
        buff[++start] = (byte)(val >> 16);
        buff[++start] = (byte)(val >> 24);
    }

    internal static uint ReadUInt32LittleEndian(byte[] buff, int start)
    {
        var n1 = buff[start++] | (buff[start++] << 8);
        var n2 = n1 | (buff[start++] << 16);
        // The top byte is shifted as an int, so bytes of 0x80 or more make it negative; the uint
        // casts restore the full 32-bit value.
        return (uint)n2 | (uint)(buff[start++] << 24);
    }

}
