/// <summary>
/// Mutable reference type holding an integer width and height.
/// </summary>
internal sealed class SizeInfo
{
    public int Width;

    public int Height;
}
