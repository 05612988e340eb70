/// <summary>
/// Mutable holder with one public byte array field, which is null until assigned.
/// </summary>
internal sealed class ByteBuffer2
{
    public byte[] Data;
}
