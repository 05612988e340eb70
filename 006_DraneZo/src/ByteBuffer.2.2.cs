/// <summary>
/// Wraps one public byte array, and Data stays null until it is assigned.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
