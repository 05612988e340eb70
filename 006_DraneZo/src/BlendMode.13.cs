/// <summary>
/// Names sixteen blend modes for combining colors; Normal is the default zero value.
/// </summary>
internal enum BlendMode
{
  Normal,
  Multiply,
  Screen,
  Overlay,
  Darken,
  Lighten,
  ColorDodge,
  ColorBurn,
  HardLight,
  SoftLight,
  Difference,
  Exclusion,
  Hue,
  Saturation,
  Color,
  Luminosity,
}
