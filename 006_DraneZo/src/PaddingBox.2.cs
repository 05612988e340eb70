/// <summary>
/// Mutable float padding for four sides: left, top, right and bottom.
/// </summary>
internal sealed class PaddingBox
{
    internal float Left;
    internal float Top;
    internal float Right;
    internal float Bottom;
}
