/// <summary>
/// Five marker shapes numbered from 1, so default(MarkerStyle), which is 0, matches no named
/// member.
/// </summary>
internal enum MarkerStyle
{
	DOT = 1,
	PLUS = 2,
	ASTERISK = 3,
	CIRCLE = 4,
	CROSS = 5
}
