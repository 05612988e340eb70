/// <summary>
/// Mutable holder for a single byte array in a public field, which is null until assigned.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
