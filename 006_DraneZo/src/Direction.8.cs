/// <summary>
/// Side selector numbered 0 to 3, where Both equals 3, the bitwise OR of Left and Right.
/// </summary>
internal enum Direction
{
    None,
    Left,
    Right,
    Both,
}
