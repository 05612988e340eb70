/// <summary>
/// Two RC4 key-length choices: RC4_40 with value 0 and RC4_128 with value 1.
/// </summary>
internal enum Rc4KeyLength
{
    RC4_40 = 0,
    RC4_128 = 1,
}
