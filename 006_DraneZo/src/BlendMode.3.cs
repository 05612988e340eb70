/*
 * Names sixteen blend modes with explicit int values, from Normal = 0 to Luminosity = 15.
 */
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;

#pragma warning disable
internal enum BlendMode : int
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
  Difference = 10,
  Exclusion = 11,
  Hue = 12,
  Saturation = 13,
  Color = 14,
  Luminosity = 15,
}
