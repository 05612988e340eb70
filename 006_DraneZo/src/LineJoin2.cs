/// <summary>
/// Three line join styles, Miter, Bevel and Round, numbered 0 to 2 by default.
/// </summary>
internal enum LineJoin2
{
    Miter,
    Bevel,
    Round
}
