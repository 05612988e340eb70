/// <summary>
/// Holds four mutable float edges: left, top, right and bottom.
/// </summary>
internal sealed class FloatBox
{
    internal float Left;
    internal float Top;
    internal float Right;
    internal float Bottom;
}
