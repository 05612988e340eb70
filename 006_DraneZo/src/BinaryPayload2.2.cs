/// <summary>
/// Holds a single public byte array field and has no behaviour of its own.
/// </summary>
internal sealed class BinaryPayload2
{
    public byte[] Bytes;
}
