/// <summary>
/// Four cap styles with values 0 to 3; Flat comes first, so it is the default.
/// </summary>
internal enum LineCap
{
    Flat,
    Round,
    Square,
    Triangle,
}
