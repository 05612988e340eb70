/// <summary>
/// A minimal mutable holder whose only state is one public byte array field.
/// </summary>
internal sealed class ByteBuffer
{
    public byte[] Data;
}
