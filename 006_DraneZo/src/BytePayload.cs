/// <summary>
/// A sealed holder for one public byte array field, with no behaviour of its own.
/// </summary>
internal sealed class BytePayload
{
    public byte[] Payload;
}
