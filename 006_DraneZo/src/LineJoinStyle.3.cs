/// <summary>
/// Join shapes flat, round, square and triangle, with values set explicitly from zero to three.
/// </summary>
enum LineJoinStyle
{
    Flat = 0,

    Round = 1,

    Square = 2,

    Triangle = 3
}
