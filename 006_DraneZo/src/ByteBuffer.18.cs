/// <summary>
/// Holds a single public byte array, Data, which stays null until something assigns it.
/// </summary>
internal sealed class ByteBuffer
{
    public ByteBuffer()
    {
    }
    public byte[] Data;
}
