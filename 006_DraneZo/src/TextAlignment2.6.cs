/// <summary>
/// Horizontal text alignment; Left is zero, so a default value means left.
/// </summary>
internal enum TextAlignment2
{
    Left,
    Center,
    Right,
    Justified
}
