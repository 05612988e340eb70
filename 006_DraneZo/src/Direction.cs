/// <summary>
/// Four directions: the horizontal ones are numbered 0 and 1, the vertical ones 2 and 3.
/// </summary>
internal enum Direction : int {
    RIGHT = 0,
    LEFT = 1,
    Up = 2,
    DOWN = 3,
}
