/// <summary>
/// Mutable holder for one public byte array, null until a caller assigns it.
/// </summary>
internal sealed class ByteBlock
{
    public byte[] Data;
}
