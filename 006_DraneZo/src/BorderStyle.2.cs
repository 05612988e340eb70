/// <summary>
/// Five border positions with fixed int values, from Center 0 through Right 4.
/// </summary>
internal enum BorderStyle : int {
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
