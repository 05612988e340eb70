/// <summary>
/// Seven filter kinds, numbered 0 to 6 in declaration order.
/// </summary>
internal enum ImageFilterKind
{
	Filter0,
	Filter1,
	Filter2,
	Filter3,
	Filter4,
	Filter5,
	Filter6
}
