/// <summary>
/// Marker shapes numbered from 1, so the default value 0 matches no named member.
/// </summary>
internal enum MarkerStyle
{
  DOT = 1,
  PLUS = 2,
  ASTERISK = 3,
  CIRCLE = 4,
  CROSS = 5,
}
