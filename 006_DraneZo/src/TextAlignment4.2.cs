/// <summary>
/// Int-backed alignment values Left, Center, Right and Justified, numbered 0 to 3.
/// </summary>
internal enum TextAlignment4 : int {
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
}
