/// <summary>
/// Lookup table in which Masks[n] has the low n bits set, for n from 0 to 16.
/// </summary>
internal static class BitMasks2
{
    internal static readonly int[] Masks;

    static BitMasks2()
    {
        Masks = new int[] { 0, 1, 3, 7, 15, 31, 63, 127, 255, 511, 1023, 2047, 4095, 8191, 16383, 32767, 65535 };
    }
}
