/// <summary>
/// Marker shapes numbered from 1, so a default-initialized value names no shape.
/// </summary>
internal enum MarkerShape2 : int
{
DOT = 1,
PLUS = 2,
ASTERISK = 3,
CIRCLE = 4,
CROSS = 5,
}
