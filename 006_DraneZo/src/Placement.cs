/// <summary>
/// Five placements, with Center at zero as the default.
/// </summary>
internal enum Placement : int {
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
