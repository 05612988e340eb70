/// <summary>
/// Parses a buffer into an AsnElement tree. The first child of the root's first element gives the
/// name through DecodeObjectIdentifier, and an optional second child supplies a table and a channel
/// count. The root's second element gives the payload. Decode passes all of these, together with a
/// caller buffer, to CipherDecryptor.
/// </summary>
internal sealed class ContainerHeaderReader
{
    private string name;

    private byte[] payload;

    private byte[] table;

    private int channelCount;

    public ContainerHeaderReader(byte[] buff)
    {
        AsnElement root = new AsnElement(buff);

        AsnElement header = root[0];
        name = header[0].DecodeObjectIdentifier();

        // When the header has a single child, table stays null and channelCount stays 0.
        if (header.GetChildCount() > 1)
        {
            AsnElement parameters = header[1];
            table = parameters[0].EncodeContent();
            channelCount = parameters[1].ReadIntegerContent();
        }

        payload = root[1].EncodeContent();
    }

    public string GetName()
    {
        string value = name;

        return value;
    }

    public byte[] GetPayload()
    {
        byte[] value = payload;
        return value;
    }

    public byte[] GetTable()
    {
        byte[] value = table;
        return value;
    }

    public int GetChannelCount()
    {
        int value = channelCount;
        return value;
    }

    public byte[] Decode(byte[] buffer)
    {
        CipherDecryptor decryptor = new CipherDecryptor(buffer, GetName(), GetTable(), GetChannelCount(), GetPayload());
        byte[] result = decryptor.Decrypt();
        return result;
    }
}
