/// <summary>
/// Marker shapes numbered 1 to 5. No member is 0, so the default matches none.
/// </summary>
internal enum MarkerType
{
	DOT = 1,
	PLUS,
	ASTERISK,
	CIRCLE,
	CROSS
}
