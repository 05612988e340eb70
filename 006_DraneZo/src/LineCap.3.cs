/// <summary>
/// Stroke end styles: flat, round, square and triangle; Flat is the zero default.
/// </summary>
internal enum LineCap
{
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3,
}
