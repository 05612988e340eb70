/// <summary>
/// Four movement directions, RIGHT through DOWN, numbered 0 to 3.
/// </summary>
internal enum Direction
{
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
