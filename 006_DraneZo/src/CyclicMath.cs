/// <summary>
/// Integer helpers for bit counts, an 8-bit shift-register test and wrap-around indexing, which
/// MarkWrappedEnds uses to size a BitVector and set two of its bits.
/// </summary>
internal static class CyclicMath
{
    internal static int BitsToBytes(int bits)
    {
        return CeilDivide(bits, 8);
    }

    internal static int BitsToWords(int bits)
    {
        return CeilDivide(bits, 64);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private static int CeilDivide(int value, int divisor)
    {
        // Rounds up: for 9 bits, BitsToBytes gives (9 + 7) / 8 = 2.
        return (value + divisor - 1) / divisor;
    }

    internal static bool TestLfsrBit(int count)
    {
        // Only count modulo 255 matters; a zero or negative remainder skips the loop and reads bit
        // 7 of the start value 128, giving true.
        int steps = count % 255;
        if (steps == 0)
            return true;

        uint state = 128u;
        int top = 8;
        int tapA = 4;
        int tapB = 3;
        int tapC = 2;
        uint topMask = 1u << top;
        uint maskA = 1u << tapA;
        uint maskB = 1u << tapB;
        uint maskC = 1u << tapC;
        for (int i = 0; i < steps; i++)
        {
            state &= 255u;
            uint feedback = state & 1u;
            state = (((state >> top) & 1u) ^ feedback) == 1u ? state | topMask : state & ~topMask;
            state = (((state >> tapA) & 1u) ^ feedback) == 1u ? state | maskA : state & ~maskA;
            state = (((state >> tapB) & 1u) ^ feedback) == 1u ? state | maskB : state & ~maskB;
            state = (((state >> tapC) & 1u) ^ feedback) == 1u ? state | maskC : state & ~maskC;
            // Example: from 128 the feedback bit is 0 and no tap is set, so one step yields 64 and
            // a count of 1 returns false.
            state >>= 1;
        }

        return ((state >> (top - 1)) & 1u) != 0u;
    }

    internal static int PositiveModulo(this int value, int modulus)
    {
        // Adding the modulus lifts negative remainders: -7 with modulus 5 gives (-2 + 5) % 5 = 3.
        return (value % modulus + modulus) % modulus;
    }

    internal static int WrapIndex(int index, int modulus)
    {
        // The result lies in 2..modulus+1; index 10 with modulus 8 gives PositiveModulo(-12, 8) +
        // 2 = 4 + 2 = 6.
        return PositiveModulo(-index - 2, modulus) + 2;
    }

    internal static BitVector MarkWrappedEnds(BitVector bits, int modulus)
    {
        int length = bits.GetLength();
        bits.Extend(WrapIndex(length, modulus));
        bits[length] = true;
        bits[bits.GetLength() - 1] = true;
        return bits;
    }
}
