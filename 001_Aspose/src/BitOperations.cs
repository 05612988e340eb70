/*
 * Static 32-bit helpers for bit length, leading and trailing zero counts, single-bit isolation,
 * population count, bit and byte reversal, and rotation. Each unsigned overload reinterprets its
 * argument as int, or the reverse, and calls the other overload, so both share one implementation
 * and depend only on the raw 32 bits. The rotations rely on C# using only the low five bits of a
 * shift count.
 */
using System;
internal static class BitOperations
{
    /// <summary>
    /// Lookup table read by TrailingZeroCount, using a 5-bit index taken from the top of a 32-bit
    /// product.
    /// </summary>
    private static readonly byte[] trailingZeroTable = new byte[]
    {
        31,
        0,
        27,
        1,
        28,
        13,
        23,
        2,
        29,
        21,
        19,
        14,
        24,
        16,
        3,
        7,
        30,
        26,
        12,
        22,
        20,
        18,
        15,
        6,
        25,
        11,
        17,
        5,
        10,
        4,
        9,
        8
    };
    /// <summary>
    /// The number of bits needed to write the value: 0 gives 0 and 5 (binary 101) gives 3. Any
    /// negative value gives 32, because LeadingZeroCount returns 0 for it.
    /// </summary>
    public static int BitLength(int value)
    {
        return 32 - BitOperations.LeadingZeroCount(value);
    }
    [CLSCompliant(false)]
    public static int BitLength(uint value)
    {
        return BitOperations.BitLength((int)value);
    }
    public static int Compare(int value, int other)
    {
        return value.CompareTo(other);
    }
    [CLSCompliant(false)]
    public static int Compare(uint value, uint other)
    {
        return value.CompareTo(other);
    }
    public static int CompareUnsigned(int value, int other)
    {
        // Casting to uint makes negative values compare as large, so CompareUnsigned(-1, 1)
        // returns 1.
        return BitOperations.Compare((uint)value, (uint)other);
    }
    public static int HighestOneBit(int value)
    {
        return (int)BitOperations.HighestOneBit((uint)value);
    }
    [CLSCompliant(false)]
    public static uint HighestOneBit(uint value)
    {
        // These shifts copy the top set bit into every lower position, so 80 (1010000) becomes 127
        // (1111111).
        value |= value >> 1;
        value |= value >> 2;
        value |= value >> 4;
        value |= value >> 8;
        value |= value >> 16;
        // Subtracting the lower half leaves only the top bit: 127 - 63 = 64. Zero stays zero.
        return value - (value >> 1);
    }
    public static int LowestOneBit(int value)
    {
        // value & -value keeps only the lowest set bit, so 12 gives 4. Widening to long lets
        // int.MinValue be negated, and the result casts back to int.MinValue.
        return (int)((ulong)value & (ulong)((long)(-(long)value)));
    }
    [CLSCompliant(false)]
    public static uint LowestOneBit(uint value)
    {
        return (uint)BitOperations.LowestOneBit((int)value);
    }
    public static int LeadingZeroCount(int value)
    {
        // For zero, ~value is -1; the arithmetic shift keeps -1, and masking with 32 gives 32. For
        // a negative value, ~value is non-negative, so shifting by 26 leaves at most 31 and the
        // mask gives 0.
        if (value <= 0)
        {
            return ~value >> 26 & 32;
        }
        // Binary search that halves the window at each step. Tracing value 1: count goes 1, 17,
        // 25, 29, 31 while bits move left, and the final top bit is 0, so the result is 31.
        uint bits = (uint)value;
        int count = 1;
        if (bits >> 16 == 0u)
        {
            count += 16;
            bits <<= 16;
        }
        if (bits >> 24 == 0u)
        {
            count += 8;
            bits <<= 8;
        }
        if (bits >> 28 == 0u)
        {
            count += 4;
            bits <<= 4;
        }
        if (bits >> 30 == 0u)
        {
            count += 2;
            bits <<= 2;
        }
        // count started at 1 on the assumption that the top bit is clear; this removes that 1 when
        // the top bit is set.
        count -= (int)(bits >> 31);
        return count;
    }
    [CLSCompliant(false)]
    public static int LeadingZeroCount(uint value)
    {
        return BitOperations.LeadingZeroCount((int)value);
    }
    public static int TrailingZeroCount(int value)
    {
        // The value from avrm is subtracted from the table entry; only its result is used here.
        int adjustment = (int)BinaryArrayEncoder.avrm((uint)value);
        // value & -value isolates the lowest set bit. Multiplying it and keeping the top five bits
        // of the product gives the table index.
        return (int)BitOperations.trailingZeroTable[(int)((uint)((value & -value) * 251226722) >> 27)] - adjustment;
    }
    [CLSCompliant(false)]
    public static int TrailingZeroCount(uint value)
    {
        return BitOperations.TrailingZeroCount((int)value);
    }
    public static int PopCount(int value)
    {
        return BitOperations.PopCount((uint)value);
    }
    [CLSCompliant(false)]
    public static int PopCount(uint value)
    {
        // Bits are summed per pair, then per 4-bit group, then per byte; the next two shifted
        // additions fold every byte count into the low byte.
        value -= (value >> 1 & 1431655765u);
        value = ((value & 858993459u) + (value >> 2 & 858993459u));
        value = (value + (value >> 4) & 252645135u);
        value += value >> 8;
        value += value >> 16;
        // At most 32 bits can be set, so six bits hold the count and everything above them is
        // cleared.
        value &= 63u;
        return (int)value;
    }
    public static int Reverse(int value)
    {
        return (int)BitOperations.Reverse((uint)value);
    }
    [CLSCompliant(false)]
    public static uint Reverse(uint value)
    {
        // Three MixBits passes with paired masks and shifts of 1, 2 and 4; the byte order is
        // reversed last.
        value = BitOps2.MixBits(value, 1431655765u, 1);
        value = BitOps2.MixBits(value, 858993459u, 2);
        value = BitOps2.MixBits(value, 252645135u, 4);
        return BitOperations.ReverseBytes(value);
    }
    public static int ReverseBytes(int value)
    {
        return (int)BitOperations.ReverseBytes((uint)value);
    }
    [CLSCompliant(false)]
    public static uint ReverseBytes(uint value)
    {
        // Bytes 1 and 3 rotate left by 8 and bytes 0 and 2 rotate left by 24, which swaps the byte
        // order: 0x11223344 becomes 0x44332211.
        return BitOperations.RotateLeft(value & 4278255360u, 8) | BitOperations.RotateLeft(value & 16711935u, 24);
    }
    public static int RotateLeft(int value, int distance)
    {
        // A shift by -distance acts as a shift by 32 - distance, because only the low five bits of
        // the count are used. Distance 0 gives value | value. The uint cast makes the right shift
        // fill with zeros.
        return value << distance | (int)((uint)value >> -distance);
    }
    [CLSCompliant(false)]
    public static uint RotateLeft(uint value, int distance)
    {
        return value << distance | value >> -distance;
    }
    public static int RotateRight(int value, int distance)
    {
        // Mirrors RotateLeft: the uint cast gives a zero-filling right shift, and -distance works
        // as 32 - distance.
        return (int)((uint)value >> distance) | value << -distance;
    }
    [CLSCompliant(false)]
    public static uint RotateRight(uint value, int distance)
    {
        return value >> distance | value << -distance;
    }
}
