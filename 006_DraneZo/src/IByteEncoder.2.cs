/// <summary>
/// Turns a StreamKey into a byte array through its single Encode method.
/// </summary>
internal interface IByteEncoder
{
    byte[] Encode(StreamKey key);
}
