/// <summary>
/// Table-driven, reflected CRC-32 over the table of Crc323.
/// </summary>
internal sealed class Crc32Calculator
{
    /// <summary>
    /// Running register shared by successive Update16 calls. It holds the uncomplemented value, and
    /// Update16 returns its complement.
    /// </summary>
    private uint crc;

    private static uint[] table = Crc323.Table;

    private static uint UpdateByte(byte value, uint current)
    {
        return table[(int)(current ^ value) & 0xFF] ^ (current >> 8);
    }

    internal uint GetCrc()
    {
        return crc;
    }

    /// <summary>
    /// Seeds the register for Update16. A fresh instance starts at 0, not all ones.
    /// </summary>
    internal void SetCrc(uint value)
    {
        crc = value;
    }

    /// <summary>
    /// The cast keeps only the low 16 bits of value.
    /// </summary>
    public uint Update16Int(int value)
    {
        return Update16((ushort)value);
    }

    public uint Update16(ushort value)
    {
        byte low = (byte)value;
        byte high = (byte)(value >> 8);
        // The high byte goes in before the low byte, so each 16-bit value is fed big-endian.
        crc = UpdateByte(high, crc);
        crc = UpdateByte(low, crc);
        return ~crc;
    }

    public static uint ComputeStringCrc(string text)
    {
        // Starts from all ones and complements at the end, so an empty string yields 0.
        uint num = uint.MaxValue;
        int i = text.Length;
        // Characters are consumed from last to first, high byte then low byte for each.
        while (i > 0)
        {
            i--;
            char ch = text[i];
            byte low = (byte)ch;
            num = UpdateByte((byte)(ch >> 8), num);
            num = UpdateByte(low, num);
        }
        return ~num;
    }

    public static uint ComputeBytesCrc(byte[] data)
    {
        uint num = uint.MaxValue;
        // Bytes are also consumed from last to first, so the result differs from a forward pass
        // over the same data.
        int i = data.Length;
        while (i > 0)
        {
            i--;
            num = UpdateByte(data[i], num);
        }
        return ~num;
    }
}
