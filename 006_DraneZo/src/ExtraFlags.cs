/// <summary>
/// Single-bit values from 4 to 2048 with no [Flags] attribute, so a combined value prints as a
/// plain number.
/// </summary>
internal enum ExtraFlags
{
    Flag4 = 4,
    Flag8 = 8,
    Flag16 = 16,
    Flag32 = 32,
    Flag256 = 256,
    Flag512 = 512,
    Flag1024 = 1024,
    Flag2048 = 2048
}
