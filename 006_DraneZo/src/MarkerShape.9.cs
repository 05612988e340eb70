/// <summary>
/// Marker kinds numbered 1 to 5, so zero matches no member and default(MarkerShape) is not a named
/// shape.
/// </summary>
enum MarkerShape
{
	DOT = 1,
	PLUS = 2,
	ASTERISK = 3,
	CIRCLE = 4,
	CROSS = 5
}
