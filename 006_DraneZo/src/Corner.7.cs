/*
 * Names the four rectangle corners; TopLeft is zero, so it is the default.
 */
#nullable disable
internal enum Corner
{
  TopLeft,
  TopRight,
  BottomLeft,
  BottomRight,
}
