/// <summary>
/// Codec contract in which Encode turns bytes into bytes and Decode turns bytes into a kod.
/// </summary>
internal interface ICodec
{
    kod Decode(byte[] data);
    byte[] Encode(byte[] data);
}
