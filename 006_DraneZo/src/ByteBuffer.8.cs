/// <summary>
/// Holds a single public byte array that callers read and replace directly.
/// </summary>
internal sealed class ByteBuffer
{
public byte[] Data;
}
