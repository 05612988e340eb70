/// <summary>
/// Sealed holder of one public byte array, null until assigned.
/// </summary>
internal sealed class ImageBuffer
{
    public byte[] Bytes;
}
