/// <summary>
/// RC4 key length choice of 40 or 128 bits.
/// </summary>
internal enum Rc4KeyLength : int
{
    Bits40 = 0,
    Bits128 = 1,
}
