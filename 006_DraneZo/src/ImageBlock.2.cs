/// <summary>
/// Pairs a ushort marker with a byte array of block data.
/// </summary>
internal sealed class ImageBlock
{
    public ushort Marker;
    public byte[] Data;
}
