/// <summary>
/// Mutable wrapper exposing a single public byte array field named Data.
/// </summary>
internal sealed class ByteHolder
{
    public byte[] Data;
}
