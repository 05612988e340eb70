/*
 * Byte-backed enum of six modes; Visible is zero, so it is the default.
 */
#nullable disable
internal enum StyleSheet : byte
{
  Visible,
  Hidden,
  Scroll,
  Auto,
  PagedX,
  PagedY,
}
