/// <summary>
/// Four screen directions; RIGHT is the zero value and so the default.
/// </summary>
internal enum Direction
{
    RIGHT,
    LEFT,
    UP,
    DOWN
}
