/// <summary>
/// Decodes a byte array, given a bme and a string, into an ITransformTarget.
/// </summary>
[jcd((oad)2)]
internal interface IImageDecoder2
{
    ITransformTarget Decode(bme p0, byte[] p1, string p2);
}
