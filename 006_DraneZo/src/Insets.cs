/// <summary>
/// Four float edge offsets, left, top, right and bottom, each starting at zero.
/// </summary>
internal sealed class Insets
{
    internal float Left;
    internal float Top;
    internal float Right;
    internal float Bottom;
}
