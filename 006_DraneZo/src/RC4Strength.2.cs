/// <summary>
/// RC4 key strength choice: 40-bit at 0 or 128-bit at 1.
/// </summary>
internal enum RC4Strength
{
    Bits40 = 0,
    Bits128 = 1,
}
