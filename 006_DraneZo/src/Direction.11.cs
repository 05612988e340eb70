/// <summary>
/// Four int-backed directions numbered 0 to 3 in declared order, with RIGHT as the default.
/// </summary>
internal enum Direction
{
    RIGHT,
    LEFT,
    Up,
    DOWN
}
