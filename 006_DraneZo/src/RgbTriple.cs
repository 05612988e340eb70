/// <summary>
/// Mutable holder of red, green and blue components as int fields, so no byte range is enforced on
/// them.
/// </summary>
internal sealed class RgbTriple
{
    internal int Red;
    internal int Green;
    internal int Blue;
}
