/// <summary>
/// Holds a single public byte array field, Bytes, and nothing else.
/// </summary>
sealed class ByteBuffer
{
    public byte[] Bytes;
}
