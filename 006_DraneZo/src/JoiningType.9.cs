/*
 * Unicode-style joining types; NON_JOINING is zero, so it is the default.
 */
#nullable disable
internal enum JoiningType
{
  NON_JOINING,
  JOIN_CAUSING,
  DUAL_JOINING,
  LEFT_JOINING,
  RIGHT_JOINING,
  TRANSPARENT,
}
