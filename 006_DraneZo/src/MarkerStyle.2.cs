/// <summary>
/// Marker shapes numbered one to five, so zero is not a named value.
/// </summary>
internal enum MarkerStyle
{
	DOT = 1,
	PLUS = 2,
	ASTERISK = 3,
	CIRCLE = 4,
	CROSS = 5
}
