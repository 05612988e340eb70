/// <summary>
/// Holds one public byte array, Data, which is null until a caller assigns it.
/// </summary>
internal sealed class ByteBuffer3
{
    public byte[] Data;
}
