/// <summary>
/// Names four directions, RIGHT through DOWN, numbered zero to three.
/// </summary>
internal enum Direction
{
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3
}
