/// <summary>
/// Sealed holder for one public byte array field, Data, which is null until a caller assigns it.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
