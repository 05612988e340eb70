/// <summary>
/// Wraps one public byte array that callers read and replace directly.
/// </summary>
internal sealed class ByteBuffer5
{
public byte[] Payload;
}
