/// <summary>
/// Spread options pad, repeat and reflect, numbered 0 to 2, as in gradient spreadMethod.
/// </summary>
internal enum SpreadMode
{
    Pad = 0,
    Repeat = 1,
    Reflect = 2
}
