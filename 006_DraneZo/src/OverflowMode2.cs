/// <summary>
/// Overflow modes stored in a byte, numbered 0 to 5 as plain values rather than flags, including
/// paged variants along X and Y.
/// </summary>
enum OverflowMode2 : byte {
  Visible = 0,
  Hidden = 1,
  Scroll = 2,
  Auto = 3,
  PagedX = 4,
  PagedY = 5,
}
