/*
 * Path segment kinds: MoveTo 0, LineTo 1, CurveTo 2.
 */
#nullable disable
internal enum PathSegmentKind
{
  MoveTo = 0,
  LineTo = 1,
  CurveTo = 2,
}
