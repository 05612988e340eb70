/// <summary>
/// Four justifications, where Center, not left, is the zero default value.
/// </summary>
internal enum TextJustification
{
	Center = 0,
	LeftJustified = 1,
	RightJustified = 2,
	FullyJustified = 3
}
