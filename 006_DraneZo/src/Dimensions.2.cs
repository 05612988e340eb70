/// <summary>
/// Mutable holder for an integer width and height, both exposed as public fields.
/// </summary>
internal sealed class Dimensions
{
    public int Width;
    public int Height;
}
