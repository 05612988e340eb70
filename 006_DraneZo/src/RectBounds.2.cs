/// <summary>
/// Sealed mutable holder of four float edges: left, top, right and bottom.
/// </summary>
internal sealed class RectBounds
{
    internal float left;
    internal float top;
    internal float right;
    internal float bottom;
}
