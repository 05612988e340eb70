/// <summary>
/// Holds raw image bytes in a public field.
/// </summary>
internal sealed class ImageData2
{
    public byte[] Data;
}
