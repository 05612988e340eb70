/// <summary>
/// Three modes numbered Pad 0, Repeat 1, Reflect 2; EdgeMode places Reflect and Repeat the other
/// way round.
/// </summary>
internal enum OverflowMode
{
    Pad,
    Repeat,
    Reflect
}
