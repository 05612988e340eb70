/// <summary>
/// Four line-end cap styles, with Flat as the zero value.
/// </summary>
enum LineCap2
{
    Flat = 0,
    Round = 1,
    Square = 2,
    Triangle = 3
}
