/// <summary>
/// Mutable reference wrapper around a single byte array field.
/// </summary>
internal sealed class ByteHolder
{
    public byte[] Data;
}
