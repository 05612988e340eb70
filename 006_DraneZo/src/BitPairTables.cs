/// <summary>
/// Maps a distance to a prefix code and a count of extra bits, and optionally to the value of those
/// extra bits. Distances below 512 come from precomputed tables and larger ones are computed from
/// their bit pattern. It also holds two small bit helpers: a per-byte subtraction of packed pixels
/// and a rounding-up shift.
/// </summary>
internal static class BitPairTables
{
    public static BytePair LookupPair(int index)
    {
        byte[] pair = StaticTables.PrefixEncodeCode[index];
        return new BytePair(pair[0], pair[1]);
    }

    public static void DecodeIndexWithLevel(int distance, out int code, out int extraBits, out int extraBitsValue)
    {
        // Below 512 the answer comes from the tables, so every index that reaches LookupPair must
        // lie inside them.
        if (distance < 512)
        {
            BytePair pair = LookupPair(distance);
            code = pair.First;
            extraBits = pair.Second;
            extraBitsValue = StaticTables.PrefixEncodeExtraBitsValue[distance];
            return;
        }
        DecodeLargeIndexWithOffset(distance, out code, out extraBits, out extraBitsValue);
    }

    public static void DecodeIndex(int distance, out int code, out int extraBits)
    {
        if (distance < 512)
        {
            BytePair pair = LookupPair(distance);
            code = pair.First;
            extraBits = pair.Second;
            return;
        }
        DecodeLargeIndex(distance, out code, out extraBits);
    }

    public static void DecodeLargeIndex(int distance, out int code, out int extraBits)
    {
        // Working on distance minus one keeps the large-distance formula in line with the table
        // codes.
        distance--;
        int highestBit = MathHelpers.Log2(distance);
        int secondHighestBit = (distance >> (highestBit - 1)) & 1;
        extraBits = highestBit - 1;
        // Two codes per power of two, chosen by the bit just below the top one; with h = 9 and
        // that bit 1, code is 19 and 8 extra bits follow.
        code = 2 * highestBit + secondHighestBit;
    }

    public static void DecodeLargeIndexWithOffset(int distance, out int code, out int extraBits, out int extraBitsValue)
    {
        distance--;
        int highestBit = MathHelpers.Log2(distance);
        int secondHighestBit = (distance >> (highestBit - 1)) & 1;
        extraBits = highestBit - 1;
        // The extra bits are the low bits of distance minus one, below the two bits already used
        // by the code.
        extraBitsValue = distance & ((1 << extraBits) - 1);
        code = 2 * highestBit + secondHighestBit;
    }

    public static int BlendAlternateBytes(int a, int b)
    {
        // Each byte becomes (a byte − b byte) mod 256; the 0xFF guard bytes absorb borrows so they
        // don't cross lanes, e.g. 0x10 − 0x20 gives 0xF0.
        long alphaAndGreen = 0x00FF00FFL + (a & 0xFF00FF00L) - (b & 0xFF00FF00L);
        long redAndBlue = 0xFF00FF00L + (a & 0x00FF00FF) - (b & 0x00FF00FF);
        return (int)((alphaAndGreen & 0xFF00FF00L) | (redAndBlue & 0x00FF00FFL));
    }

    public static int AlignUp(int size, int bits)
    {
        // Ceiling division by 2^bits: size 10 and bits 2 give (10 + 3) >> 2 = 3.
        return (size + (1 << bits) - 1) >> bits;
    }
}
