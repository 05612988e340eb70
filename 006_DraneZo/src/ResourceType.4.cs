/// <summary>
/// Five values, from None at 0 to XObject at 4, so a default value reads as None.
/// </summary>
internal enum ResourceType
{
	None,
	Font,
	Pattern,
	ExtGState,
	XObject
}
