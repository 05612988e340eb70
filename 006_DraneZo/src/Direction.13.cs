/// <summary>
/// Four directions backed by int: RIGHT 0, LEFT 1, UP 2, DOWN 3.
/// </summary>
internal enum Direction : int
{
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
