/// <summary>
/// Pairs a byte array of data with a bte compressor.
/// </summary>
internal sealed class ImagePayload
{
    public bte Compressor;
    public byte[] Data;
}
