/// <summary>
/// Line end shapes flat, round, square and triangle, numbered from zero.
/// </summary>
internal enum LineCapStyle
{
    Flat,

    Round,

    Square,

    Triangle
}
