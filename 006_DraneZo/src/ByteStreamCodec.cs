/// <summary>
/// Encrypt wraps the split sequence of the data in a DER sequence, and Decrypt joins two parts back
/// into bytes.
/// </summary>
internal sealed class ByteStreamCodec : ICipher
{
    public AsnElement Encrypt(byte[] data)
    {
        return DerHelpers.WrapSequence(DerHelpers.BuildSplitSequence(data));
    }

    public byte[] Decrypt(byte[] data)
    {
        return DerHelpers.ConcatTwoParts(data);
    }
}
