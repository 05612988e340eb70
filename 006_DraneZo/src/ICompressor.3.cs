/// <summary>
/// Pairs a byte encoder with a decoder; decoding returns an IDecoded result rather than raw bytes.
/// </summary>
internal interface ICompressor
{
    IDecoded Decode(byte[] data);
    byte[] Encode(byte[] data);
}
