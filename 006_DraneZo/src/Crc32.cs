/// <summary>
/// Computes 32-bit CRCs by table lookup, either incrementally through the crc field or in one pass
/// over a string or byte array. Each step XORs the input byte into the running value's low byte to
/// index Crc323.Table, then XORs in the running value shifted right by eight. The one-pass helpers
/// start from all ones, read input from last to first (each char high byte first) and return the
/// complement. UpdateWithUShort stores the uncomplemented value and returns its complement.
/// </summary>
internal sealed class Crc32
{
    private uint crc;
    private static uint[] table = Crc323.Table;

    private static uint Update(byte value, uint current)
    {
        uint result = table[((int)current ^ value) & 255] ^
                      (current >> 8);
        return result;
    }

    public uint GetCrc()
    {
        return this.crc;
    }

    public void SetCrc(uint value)
    {
        crc = value;
    }

    public uint ComputeCrcOfInt(int value)
    {
        return UpdateWithUShort((ushort)value);
    }

    public uint UpdateWithUShort(ushort value)
    {
        byte low = (byte)value;
        byte high = (byte)(value >> 8);
        crc = Update(high, crc);
        crc = Update(low, crc);
        return ~crc;
    }

    public static uint ComputeStringCrc(string s)
    {
        uint result = uint.MaxValue;
        int index = s.Length;
        while (index > 0)
        {
            index--;
            char c = s[index];
            byte low = (byte)c;
            result = Update((byte)(c >> 8), result);
            result = Update(low, result);
        }

        return ~result;
    }

    public static uint ComputeBytesCrc(byte[] bytes)
    {
        uint result = uint.MaxValue;
        int index = bytes.Length;
        while (index > 0)
        {
            index--;
            result = Update(bytes[index], result);
        }

        return ~result;
    }
}
