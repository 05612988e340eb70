/// <summary>
/// Four directions, valued 0 to 3 in the order RIGHT, LEFT, UP, DOWN.
/// </summary>
internal enum Direction
{
    RIGHT,
    LEFT,
    UP,
    DOWN
}
