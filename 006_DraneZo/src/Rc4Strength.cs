/// <summary>
/// Selects an RC4 key strength: 40-bit as 0 or 128-bit as 1.
/// </summary>
internal enum Rc4Strength : int
{
    RC4_40 = 0,
    RC4_128 = 1,
}
