/// <summary>
/// Mutable wrapper around a single public byte array, which is null until assigned.
/// </summary>
internal sealed class ByteHolder2
{
    public byte[] Data;
}
