/// <summary>
/// Holds a single public byte array, Data, and has no other members.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
