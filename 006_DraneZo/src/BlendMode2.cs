/// <summary>
/// Sixteen blend modes with explicit values 0 through 15 in declaration order, so each int in that
/// range casts to exactly one mode.
/// </summary>
internal enum BlendMode2
{
  Normal = 0,
  Multiply = 1,
  Screen = 2,
  Overlay = 3,
  Darken = 4,
  Lighten = 5,
  ColorDodge = 6,
  ColorBurn = 7,
  HardLight = 8,
  SoftLight = 9,
  Difference = 10, // 0x0000000A
  Exclusion = 11, // 0x0000000B
  Hue = 12, // 0x0000000C
  Saturation = 13, // 0x0000000D
  Color = 14, // 0x0000000E
  Luminosity = 15, // 0x0000000F
}
