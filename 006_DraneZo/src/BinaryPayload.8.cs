/// <summary>
/// Holds one public, mutable byte array field, FontBytes, that callers set and read directly.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] FontBytes;
}
