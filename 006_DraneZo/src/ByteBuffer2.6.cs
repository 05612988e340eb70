/// <summary>
/// Holds one public, mutable byte array field, which stays null until something assigns it.
/// </summary>
internal sealed class ByteBuffer2
{
    public byte[] Data;
}
