/// <summary>
/// Three edge modes numbered Pad 0, Reflect 1, Repeat 2, an order different from OverflowMode's.
/// </summary>
internal enum EdgeMode
{
    Pad,
    Reflect,
    Repeat,
}
