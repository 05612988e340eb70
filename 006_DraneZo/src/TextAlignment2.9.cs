/// <summary>
/// Horizontal text alignment, with Left at zero, so it is the default.
/// </summary>
internal enum TextAlignment2 {
  Left = 0,
  Center = 1,
  Right = 2,
  Justified = 3,
}
