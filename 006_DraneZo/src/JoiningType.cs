/*
 * Byte-sized joining classes from NON_JOINING at 0 through JOIN_CAUSING at 5.
 */
#nullable disable
internal enum JoiningType : byte
{
  NON_JOINING = 0,
  RIGHT_JOINING = 1,
  LEFT_JOINING = 2,
  DUAL_JOINING = 3,
  TRANSPARENT = 4,
  JOIN_CAUSING = 5,
}
