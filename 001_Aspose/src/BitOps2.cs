/// <summary>
/// Permutes bits with XOR delta swaps: each masked bit is exchanged with the bit shift places above
/// it, either inside one word or between two words. MixBits instead moves masked fields up by shift
/// and pulls the fields above them down into the mask positions.
/// </summary>
internal static class BitOps2 {
    internal static uint ExchangeBits(uint value, uint mask, int shift) {
        // For example, value 0b10 with mask 0b01 and shift 1 gives swapped 1, and 1 ^ 2 ^ 2
        // returns 0b01, so bits 0 and 1 have traded places.
        uint swapped = (value ^ value >> shift) & mask;
        return swapped ^ swapped << shift ^ value;
    }
    internal static ulong ExchangeBits(ulong value, ulong mask, int shift) {
        ulong swapped = (value ^ value >> shift) & mask;
        return swapped ^ swapped << shift ^ value;
    }
    internal static void ExchangeBitsInPlace(ref uint low, ref uint high, uint mask, int shift) {
        uint swapped = (high >> shift ^ low) & mask;
        high = high ^ swapped << shift;
        low = low ^ swapped;
    }
    internal static void ExchangeBitsInPlace(ref ulong low, ref ulong high, ulong mask, int shift) {
        ulong swapped = (high >> shift ^ low) & mask;
        high = high ^ swapped << shift;
        low = low ^ swapped;
    }
    internal static uint MixBits(uint value, uint mask, int shift) {
        return (value & mask) << shift | value >> shift & mask;
    }
    internal static ulong MixBits(ulong value, ulong mask, int shift) {
        return (value & mask) << shift | value >> shift & mask;
    }
}
