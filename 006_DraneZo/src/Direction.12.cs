/// <summary>
/// Four directions; RIGHT is zero and is therefore the default value.
/// </summary>
internal enum Direction : int
{
    RIGHT = 0,
    LEFT = 1,
    UP = 2,
    DOWN = 3,
}
