/// <summary>
/// Encodes bytes into a RawEntry and decodes bytes into a byte array.
/// </summary>
internal interface IEncoder
{
    RawEntry Encode(byte[] data);
    byte[] Decode(byte[] data);
}
