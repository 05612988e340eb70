/// <summary>
/// Mutable holder for a pixel byte array, exposed as a public field.
/// </summary>
internal sealed class ImageBuffer
{
    public byte[] Pixels;
}
