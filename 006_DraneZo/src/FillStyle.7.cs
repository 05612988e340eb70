/*
 * Fill kinds numbered 0 to 6, with HOLLOW as the zero and default value.
 */
using System.Runtime.CompilerServices;

#nullable disable
internal enum FillStyle
{
  HOLLOW = 0,
  SOLID = 1,
  PATTERN = 2,
  HATCH = 3,
  EMPTY = 4,
  GEOMETRIC_PATTERN = 5,
  INTERPOLATED = 6,
}
