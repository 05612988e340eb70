/*
 * Three spread modes, with Pad as the zero default.
 */
#pragma warning disable CS1591
internal enum SpreadMode
{
	Pad,
	Reflect,
	Repeat
}
#pragma warning restore CS1591
