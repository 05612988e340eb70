/// <summary>
/// Each value is a single power of two, so members can be combined bitwise.
/// </summary>
internal enum ICryptoKey : int
{
    Flag4 = 4,
    Flag8 = 8,
    Flag16 = 16,
    Flag32 = 32,
    Flag256 = 256,
    Flag512 = 512,
    Flag1024 = 1024,
    Flag2048 = 2048,
}
