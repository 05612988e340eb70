/// <summary>
/// Holds a single public byte array field that callers read and replace.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
