/// <summary>
/// Holds a byte array in one public field, which is null until a caller assigns it.
/// </summary>
internal sealed class BinaryPayload
{
    public byte[] Bytes;
}
