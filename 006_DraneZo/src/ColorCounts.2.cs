/// <summary>
/// Mutable integer tallies for red, green and blue, each starting at zero.
/// </summary>
internal sealed class ColorCounts
{
    internal int Red;
    internal int Green;
    internal int Blue;
}
