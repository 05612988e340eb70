/// <summary>
/// Line cap styles with explicit values 0 to 3; Flat is the default.
/// </summary>
internal enum LineCap
{
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3
}
