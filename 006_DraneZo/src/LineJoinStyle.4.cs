/// <summary>
/// Line join styles for strokes, with Miter as the zero default.
/// </summary>
internal enum LineJoinStyle
{
    Miter = 0,
    Bevel = 1,
    Round = 2,
}
