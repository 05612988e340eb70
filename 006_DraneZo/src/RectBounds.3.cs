/// <summary>
/// Mutable rectangle stored as four float edges: left, top, right and bottom.
/// </summary>
internal sealed class RectBounds
{
    internal float Left;

    internal float Top;

    internal float Right;

    internal float Bottom;
}
