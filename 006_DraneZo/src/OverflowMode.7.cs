/// <summary>
/// Byte-sized overflow modes: visible, hidden, scroll and auto, plus paged X and Y.
/// </summary>
internal enum OverflowMode : byte
{
  Visible = 0,
  Hidden = 1,
  Scroll = 2,
  Auto = 3,
  PagedX = 4,
  PagedY = 5,
}
