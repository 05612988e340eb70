/// <summary>
/// Image bytes with a 16-bit flags field; both fields are public and mutable.
/// </summary>
internal sealed class ImageBuffer
{
    public ushort Flags;
    public byte[] Data;
}
