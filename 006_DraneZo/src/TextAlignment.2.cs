/// <summary>
/// Horizontal text alignment: left, center, right or justified, with left as the zero default.
/// </summary>
internal enum TextAlignment : int {
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
}
