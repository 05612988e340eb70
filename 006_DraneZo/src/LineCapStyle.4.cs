/// <summary>
/// Four line cap styles, Flat at value 0 through Triangle at 3.
/// </summary>
internal enum LineCapStyle
{
    Flat,
    Round,
    Square,
    Triangle
}
