/// <summary>
/// Line cap styles flat, round, square and triangle, numbered 0 to 3.
/// </summary>
enum LineCapStyle
{
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3,
}
