/// <summary>
/// Holds three mutable integer components, red, green and blue, as plain internal fields.
/// </summary>
internal sealed class ColorIndex
{
    internal int Red;

    internal int Green;

    internal int Blue;
}
