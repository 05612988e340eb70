/*
 * Byte-backed modes with implicit values from 0 to 5, so default(OverflowMode) is Visible.
 */
#nullable disable
internal enum OverflowMode : byte
{
  Visible,
  Hidden,
  Scroll,
  Auto,
  PagedX,
  PagedY,
}
