/// <summary>
/// Static helpers for bit flags, counting set bits and fixed-width binary I/O. Reads widen unsigned
/// values into larger signed types, and writes cut values back down to their width.
/// </summary>
internal sealed class BinaryHelper
{
    /// <summary>
    /// When set is true the flag bits are ORed in, otherwise they are masked out. Example: value
    /// 0b0101 with flags 0b0011 gives 0b0111 when setting and 0b0100 when clearing.
    /// </summary>
    public static int Combine(int value, int flags, bool set) => set ? value | flags : value & ~flags;

    /// <summary>
    /// Counts set bits by adding neighbouring 1-, 2-, 4-, 8-, 16- and then 32-bit fields in
    /// parallel. Each mask has a clear top bit, so sign-extended bits from &gt;&gt; are dropped and
    /// negative inputs count correctly. Example: 0b1011 gives 3.
    /// </summary>
    public static int CountBits(long value)
    {
        value = (value & 0x5555555555555555) + ((value >> 1) & 0x5555555555555555);
        value = (value & 0x3333333333333333) + ((value >> 2) & 0x3333333333333333);
        value = (value & 0x0f0f0f0f0f0f0f0f) + ((value >> 4) & 0x0f0f0f0f0f0f0f0f);
        value = (value & 0x00ff00ff00ff00ff) + ((value >> 8) & 0x00ff00ff00ff00ff);
        value = (value & 0x0000ffff0000ffff) + ((value >> 16) & 0x0000ffff0000ffff);
        value = (value & 0x00000000ffffffff) + ((value >> 32) & 0x00000000ffffffff);

        return (int)value;
    }

    /// <summary>
    /// Widens to long and masks, so bytes that read as int -1 come back as 4294967295 instead of a
    /// negative number.
    /// </summary>
    public static long ReadUInt32(System.IO.BinaryReader reader) => reader.ReadInt32() & 0xffffffff;
    public static int ReadUInt16(System.IO.BinaryReader reader) => reader.ReadInt16() & 0xffff;
    public static short ReadUInt8(System.IO.BinaryReader reader) => (short)(reader.ReadByte() & 0xff);

    /// <summary>
    /// These casts keep only the low 32, 16 or 8 bits of the argument.
    /// </summary>
    public static void WriteInt32(System.IO.BinaryWriter writer, long value) => writer.Write((uint)value);
    public static void WriteInt16(System.IO.BinaryWriter writer, int value) => writer.Write((ushort)value);
    public static void WriteByte(System.IO.BinaryWriter writer, short value) => writer.Write((byte)value);

    /// <summary>
    /// Splits the value least significant byte first (little-endian), so 0x12345678 becomes 78 56
    /// 34 12.
    /// </summary>
    public static byte[] ToBytes(uint value)
    {
        byte[] result = new byte[4];

        result[0] = (byte)value;
        result[1] = (byte)(value >> 8);
        result[2] = (byte)(value >> 16);
        result[3] = (byte)(value >> 24);

        return result;
    }

    public static byte[] ToBytes(short value)
    {
        byte[] result = new byte[2];

        result[0] = (byte)value;
        result[1] = (byte)(value >> 8);

        return result;
    }

    public static byte[] ToBytes(float value) => ToBytes((uint)value);
}
