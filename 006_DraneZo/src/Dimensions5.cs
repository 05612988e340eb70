/// <summary>
/// Mutable holder of three integer sizes: width, height and depth.
/// </summary>
internal sealed class Dimensions5
{
    internal int Width;
    internal int Height;
    internal int Depth;
}
