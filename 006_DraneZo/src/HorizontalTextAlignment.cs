/// <summary>
/// Horizontal text alignment choices (left, center, right or justified), numbered from zero.
/// </summary>
internal enum HorizontalTextAlignment : int {
    Left = 0,
    Center = 1,
    Right = 2,
    Justified = 3,
}
