/// <summary>
/// Holds an integer width, height and depth as three mutable fields.
/// </summary>
internal sealed class Dimensions3
{
    internal int Width;

    internal int Height;

    internal int Depth;
}
