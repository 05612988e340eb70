/// <summary>
/// Byte-backed overflow behaviors with explicit codes from 0 to 5, including paged X and paged Y.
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
