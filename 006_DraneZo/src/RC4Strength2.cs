/// <summary>
/// Values 0 and 1 are set explicitly, so reordering the members does not change them.
/// </summary>
internal enum RC4Strength2
{
    // Rivest Cipher 4 40 bit
    RC4_40 = 0,
    // Rivest Cipher 4 128 bit
    RC4_128 = 1
}
