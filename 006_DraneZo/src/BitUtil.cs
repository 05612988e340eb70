using System;

internal static class BitUtil
{
    /// <summary>
    /// Swaps byte order, for example 0x11223344 becomes 0x44332211.
    /// </summary>
    public static int ReverseInt32(int value)
    {
        // The cast through uint keeps the sign bit as a plain bit, so the shifts do not carry the
        // sign.
        return (int)ReverseUInt32((uint)value);
    }

    [CLSCompliant(false)]
    public static uint ReverseUInt32(uint value)
    {
        return (value & 0x000000FFu) << 24
            | (value & 0x0000FF00u) << 8
            | (value & 0x00FF0000u) >> 8
            | (value & 0xFF000000u) >> 24;
    }

    public static short ReverseInt16(short value)
    {
        return (short)ReverseUInt16((ushort)value);
    }

    [CLSCompliant(false)]
    public static ushort ReverseUInt16(ushort value)
    {
        // 0x1234 becomes 0x3412.
        return (ushort)((value & 0x00FF) << 8 | (value & 0xFF00) >> 8);
    }

    /// <summary>
    /// With set true the mask bits are turned on, otherwise they are cleared.
    /// </summary>
    public static int SelectBits(int value, int mask, bool set)
    {
        if (set)
        {
            return value | mask;
        }
        return value & ~mask;
    }

    public static bool TestBits(int value, int mask)
    {
        return (value & mask) != 0;
    }

    public static int XorBits(int value, int mask)
    {
        return value ^ mask;
    }

    /// <summary>
    /// Counts set bits by summing 1-, 2-, 4-, 8- and 16-bit fields in parallel. For example, 0xFF
    /// gives 8.
    /// </summary>
    public static int CountOnes32(int value)
    {
        // The right shift here is arithmetic.
        value = (value & 0x55555555) + (value >> 1 & 0x55555555);
        value = (value & 0x33333333) + (value >> 2 & 0x33333333);
        value = (value & 0x0F0F0F0F) + (value >> 4 & 0x0F0F0F0F);
        value = (value & 0x00FF00FF) + (value >> 8 & 0x00FF00FF);
        value = (value & 0x0000FFFF) + (value >> 16 & 0x0000FFFF);
        return value;
    }

    public static int CountOnes64(long value)
    {
        value = (value & 0x5555555555555555L) + (value >> 1 & 0x5555555555555555L);
        value = (value & 0x3333333333333333L) + (value >> 2 & 0x3333333333333333L);
        value = (value & 0x0F0F0F0F0F0F0F0FL) + (value >> 4 & 0x0F0F0F0F0F0F0F0FL);
        value = (value & 0x00FF00FF00FF00FFL) + (value >> 8 & 0x00FF00FF00FF00FFL);
        value = (value & 0x0000FFFF0000FFFFL) + (value >> 16 & 0x0000FFFF0000FFFFL);
        value = (value & 0x00000000FFFFFFFFL) + (value >> 32 & 0x00000000FFFFFFFFL);
        return (int)value;
    }

    /// <summary>
    /// Reverses the bit order: nibbles, then pairs, then single bits. For example, 0x01 becomes
    /// 0x80.
    /// </summary>
    public static byte ReverseBits8(byte value)
    {
        int result = value >> 4 | (value & 0x0F) << 4;
        result = (result & 0xCC) >> 2 | (result & 0x33) << 2;
        result = (result & 0xAA) >> 1 | (result & 0x55) << 1;
        return (byte)result;
    }
}
