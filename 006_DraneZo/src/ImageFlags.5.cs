/// <summary>
/// Bit flags: each value is a distinct power of two, so values combine with bitwise OR.
/// </summary>
internal enum ImageFlags
{
    Flag04 = 4,
    Flag08 = 8,
    Flag16 = 16,
    Flag32 = 32,
    Flag256 = 256,
    Flag512 = 512,
    Flag1024 = 1024,
    Flag2048 = 2048,
}
