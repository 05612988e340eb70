/// <summary>
/// Four directions, with the horizontal ones (RIGHT 0, LEFT 1) before the vertical ones (UP 2, DOWN
/// 3).
/// </summary>
internal enum Direction2 : int
{
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
