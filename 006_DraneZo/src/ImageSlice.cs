/// <summary>
/// Marks a slice of ImageData by unsigned offset and length.
/// </summary>
internal sealed class ImageSlice : SliceBase
{
    internal ImageData Source;
    internal uint Offset;
    internal uint Length;
}
