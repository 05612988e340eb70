/// <summary>
/// Plain mutable record of an int kind and count with a long offset and length.
/// </summary>
internal class PixelRecord
{
    public int Kind;
    public long Offset;
    public int Count;
    public long Length;
}
