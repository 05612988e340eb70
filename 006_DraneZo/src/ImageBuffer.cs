/// <summary>
/// Sealed holder of one public byte array, which is null until assigned.
/// </summary>
internal sealed class ImageBuffer
{
    public byte[] Data;
}
