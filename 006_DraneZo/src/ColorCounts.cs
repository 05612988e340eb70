/// <summary>
/// Groups three integer tallies, one each for red, green and blue.
/// </summary>
internal sealed class ColorCounts
{
    internal int Red;
    internal int Green;
    internal int Blue;
}
