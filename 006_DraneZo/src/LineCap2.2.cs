/// <summary>
/// Four line-end styles (flat, round, square and triangle), numbered zero to three.
/// </summary>
internal enum LineCap2
{
    Flat,
    Round,
    Square,
    Triangle
}
