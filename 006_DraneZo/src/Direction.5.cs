/// <summary>
/// Four directions with implicit values RIGHT = 0 through DOWN = 3, so the default is RIGHT.
/// </summary>
internal enum Direction
{
    RIGHT,
    LEFT,
    UP,
    DOWN
}
