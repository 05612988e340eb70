/// <summary>
/// Decode splits the bytes into a sequence and wraps it as an octet string; the other method
/// concatenates through DerHelper.
/// </summary>
internal sealed class DataCodec : IBinaryCodec
{
    public Asn1Node Decode(
            byte[] data)
    {
        return DerHelper.WrapOctetString(DerHelper.SplitToSequence(data));
    }

    public byte[] __n93c5e44cbdffc0575d1ffed2(
            byte[] data)
    {
        return DerHelper.Concatenate(data);
    }
}
