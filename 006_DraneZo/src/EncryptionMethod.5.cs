/// <summary>
/// Two RC4 key lengths: 40-bit as zero and 128-bit as one.
/// </summary>
internal enum EncryptionMethod
{
    RC4_40 = 0,
    RC4_128 = 1
}
