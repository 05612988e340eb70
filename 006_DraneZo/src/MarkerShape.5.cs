/// <summary>
/// Marker shapes numbered from 1, so the default value of zero names no member.
/// </summary>
internal enum MarkerShape
{
	DOT = 1,
	PLUS = 2,
	ASTERISK = 3,
	CIRCLE = 4,
	CROSS = 5
}
