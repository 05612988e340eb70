/// <summary>
/// Three spread modes, Pad, Reflect and Repeat, numbered 0 to 2.
/// </summary>
internal enum SpreadMethod : int
{
    Pad = 0,
    Reflect = 1,
    Repeat = 2,
}
