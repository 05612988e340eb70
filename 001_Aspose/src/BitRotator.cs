/*
 * Provides 64-bit helpers for bit length, comparison, isolating the highest or lowest set bit,
 * counting zeros and ones, reversing bits or bytes, and rotating. Each ulong overload reinterprets
 * its argument as a long, or the reverse, and calls the other form, so both forms give the same
 * bit pattern.
 */
using System;

internal static class BitRotator
{
    /// <summary>
    /// Indexed by the top six bits of the product computed in NumberOfTrailingZeros. Entry 0 is
    /// also the entry that a zero input reaches.
    /// </summary>
    private static readonly byte[] DeBruijnTable = new byte[64]
    {
        (byte)63,
        (byte)0,
        (byte)1,
        (byte)52,
        (byte)2,
        (byte)6,
        (byte)53,
        (byte)26,
        (byte)3,
        (byte)37,
        (byte)40,
        (byte)7,
        (byte)33,
        (byte)54,
        (byte)47,
        (byte)27,
        (byte)61,
        (byte)4,
        (byte)38,
        (byte)45,
        (byte)43,
        (byte)41,
        (byte)21,
        (byte)8,
        (byte)23,
        (byte)34,
        (byte)58,
        (byte)55,
        (byte)48,
        (byte)17,
        (byte)28,
        (byte)10,
        (byte)62,
        (byte)51,
        (byte)5,
        (byte)25,
        (byte)36,
        (byte)39,
        (byte)32,
        (byte)46,
        (byte)60,
        (byte)44,
        (byte)42,
        (byte)20,
        (byte)22,
        (byte)57,
        (byte)16,
        (byte)9,
        (byte)50,
        (byte)24,
        (byte)35,
        (byte)31,
        (byte)59,
        (byte)19,
        (byte)56,
        (byte)15,
        (byte)49,
        (byte)30,
        (byte)18,
        (byte)14,
        (byte)29,
        (byte)13,
        (byte)12,
        (byte)11
    };

    /// <summary>
    /// Counts the bits up to and including the highest set bit, so 5 (binary 101) gives 3.
    /// </summary>
    public static int BitLength(long value)
    {
        return 64 - NumberOfLeadingZeros(value);
    }

    [CLSCompliant(false)]
    public static int BitLength(ulong value)
    {
        return BitLength((long)value);
    }

    public static int Compare(long x, long y)
    {
        return x.CompareTo(y);
    }

    [CLSCompliant(false)]
    public static int Compare(ulong x, ulong y)
    {
        return x.CompareTo(y);
    }

    public static int CompareUnsigned(long x, long y)
    {
        return Compare((ulong)x, (ulong)y);
    }

    public static long HighestOneBit(long value)
    {
        return (long)HighestOneBit((ulong)value);
    }

    [CLSCompliant(false)]
    public static ulong HighestOneBit(ulong value)
    {
        value |= value >> 1;
        value |= value >> 2;
        value |= value >> 4;
        value |= value >> 8;
        value |= value >> 16;
        value |= value >> 32;
        return value - (value >> 1);
    }

    /// <summary>
    /// In two's complement this keeps only the lowest set bit: 12 &amp; -12 = 4, and zero gives
    /// zero.
    /// </summary>
    public static long LowestOneBit(long value)
    {
        return value & -value;
    }

    [CLSCompliant(false)]
    public static ulong LowestOneBit(ulong value)
    {
        return (ulong)LowestOneBit((long)value);
    }

    /// <summary>
    /// Counts within the upper 32 bits when any of them is set; otherwise it counts the lower half
    /// and adds 32.
    /// </summary>
    public static int NumberOfLeadingZeros(long value)
    {
        int high = (int)(value >> 32);
        int offset = 0;
        if (high == 0)
        {
            offset = 32;
            high = (int)value;
        }
        return offset + BitOperations.LeadingZeroCount(high);
    }

    [CLSCompliant(false)]
    public static int NumberOfLeadingZeros(ulong value)
    {
        return NumberOfLeadingZeros((long)value);
    }

    public static int NumberOfTrailingZeros(long value)
    {
        // value & -value isolates the lowest set bit, and the top six bits of its product with the
        // constant select the table entry.
        byte index = DeBruijnTable[(int)(uint)((ulong)((value & -value) * 315175865370177754L) >> 58)];
        // zeroFlag is -1 only when both 32-bit halves are zero, because only then does subtracting
        // one go negative. A zero input reads entry 0 (63) and so returns 63 + 1 = 64.
        long zeroFlag = ((value & 4294967295L) | (long)((ulong)value >> 32)) - 1L >> 63;
        return (int)index - (int)zeroFlag;
    }

    [CLSCompliant(false)]
    public static int NumberOfTrailingZeros(ulong value)
    {
        return NumberOfTrailingZeros((long)value);
    }

    public static int PopCount(long value)
    {
        return PopCount((ulong)value);
    }

    [CLSCompliant(false)]
    public static int PopCount(ulong value)
    {
        // Adds the set-bit counts of the low and high 32-bit halves.
        return BitOperations.PopCount((uint)value) + BitOperations.PopCount((uint)(value >> 32));
    }

    public static long Reverse(long value)
    {
        return (long)Reverse((ulong)value);
    }

    [CLSCompliant(false)]
    public static ulong Reverse(ulong value)
    {
        value = BitOps2.MixBits(value, 6148914691236517205UL, 1);
        value = BitOps2.MixBits(value, 3689348814741910323UL, 2);
        value = BitOps2.MixBits(value, 1085102592571150095UL, 4);
        return ReverseBytes(value);
    }

    public static long ReverseBytes(long value)
    {
        return (long)ReverseBytes((ulong)value);
    }

    [CLSCompliant(false)]
    public static ulong ReverseBytes(ulong value)
    {
        // Each mask keeps two bytes that are four positions apart, and its rotation carries both
        // bytes to their mirrored positions. For example, the top byte rotated left by 8 becomes
        // byte 0, and byte 3 becomes byte 4.
        return (RotateLeft(value & 18374686483949813760UL, 8) | RotateLeft(value & 71776119077928960UL, 24) | RotateLeft(value & 280375465148160UL, 40) | RotateLeft(value & 1095216660735UL, 56));
    }

    /// <summary>
    /// C# takes a 64-bit shift count modulo 64, so -distance acts as 64 - distance. A distance of 0
    /// ORs the value with itself and returns it unchanged.
    /// </summary>
    public static long RotateLeft(long value, int distance)
    {
        return value << distance | (long)((ulong)value >> -distance);
    }

    [CLSCompliant(false)]
    public static ulong RotateLeft(ulong value, int distance)
    {
        return value << distance | value >> -distance;
    }

    /// <summary>
    /// Uses the same modulo-64 shift rule as RotateLeft, in the other direction.
    /// </summary>
    public static long RotateRight(long value, int distance)
    {
        return (long)((ulong)value >> distance) | value << -distance;
    }

    [CLSCompliant(false)]
    public static ulong RotateRight(ulong value, int distance)
    {
        return value >> distance | value << -distance;
    }
}
