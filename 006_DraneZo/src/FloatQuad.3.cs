/// <summary>
/// Holds four mutable float edges (left, top, right and bottom), each zero after construction.
/// </summary>
internal sealed class FloatQuad
{
    public FloatQuad()
    {
    }
    internal float Left = 0;
    internal float Top = 0;
    internal float Right = 0;
    internal float Bottom;
}
