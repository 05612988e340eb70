/// <summary>
/// Sealed holder for one public byte array field, which stays null until it is assigned.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
