/// <summary>
/// Mutable value type pairing a TextState2 color with a float offset and an int index.
/// </summary>
internal struct GradientStop
{
    internal TextState2 Color;
    internal float Offset;
    internal int Index;
}
