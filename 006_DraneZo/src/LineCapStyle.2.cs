/// <summary>
/// Three line cap styles numbered zero to two.
/// </summary>
internal enum LineCapStyle : int
{
    Butt = 0,
    Round = 1,
    Square = 2
}
