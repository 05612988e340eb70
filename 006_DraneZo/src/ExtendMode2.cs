/// <summary>
/// Enumeration of Pad, Reflect and Repeat, with Pad as the zero default.
/// </summary>
internal enum ExtendMode2
{
	Pad = 0,
	Reflect = 1,
	Repeat = 2,
}
