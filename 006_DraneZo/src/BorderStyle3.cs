/// <summary>
/// Names five int-backed border positions, Center, Inset, Outset, Left and Right, numbered 0 to 4.
/// </summary>
internal enum BorderStyle3 : int {
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
