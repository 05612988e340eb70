/// <summary>
/// Four directions as ints: RIGHT is zero and so the default, then LEFT, UP and DOWN.
/// </summary>
internal enum Direction : int {
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
