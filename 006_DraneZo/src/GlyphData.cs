/// <summary>
/// Pairs a plt font with a raw byte array; both fields are public and mutable.
/// </summary>
internal sealed class GlyphData
{
    public plt Font;

    public byte[] Bytes;
}
