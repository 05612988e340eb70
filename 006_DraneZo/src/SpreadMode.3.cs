/// <summary>
/// Three spread modes (pad, reflect and repeat), numbered zero to two.
/// </summary>
internal enum SpreadMode
{
    Pad,
    Reflect,
    Repeat
}
