/// <summary>
/// Arithmetic helpers for unsigned offsets: a signed shift done through a 64-bit sum, and rounding
/// up to even.
/// </summary>
internal static class AlignmentHelper {
    public static uint AddOffset(uint value, int offset) {
        return (uint)((long)value + offset);
    }
    public static uint RoundUpToEven(uint value) {
        uint remainder = value & 1u;
        if (remainder > 0u) {
            return value + (2u - remainder);
        }
        return value;
    }
}
