/// <summary>
/// Stroke corner joins: miter, bevel and round; Miter is the zero default.
/// </summary>
internal enum LineJoin
{
    Miter = 0,
    Bevel = 1,
    Round = 2,
}
