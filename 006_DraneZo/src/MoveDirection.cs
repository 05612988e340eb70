/// <summary>
/// Four move directions (right, left, up, down), valued 0 to 3.
/// </summary>
internal enum MoveDirection : int {
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
