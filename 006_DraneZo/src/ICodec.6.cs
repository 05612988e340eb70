/// <summary>
/// Two-way codec: Encode returns bytes, and Decode turns bytes into an msm value.
/// </summary>
internal interface ICodec
{
    msm Decode(byte[] p0);
    byte[] Encode(byte[] p0);
}
