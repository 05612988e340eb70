/// <summary>
/// Wraps a single byte array in a mutable public field.
/// </summary>
internal sealed class ByteHolder
{
    public byte[] Data;
}
