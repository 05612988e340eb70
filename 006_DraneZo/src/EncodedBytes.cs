/// <summary>
/// Wraps one public, mutable byte array field, Bytes, with no checks or copying.
/// </summary>
internal sealed class EncodedBytes
{
    public byte[] Bytes;
}
