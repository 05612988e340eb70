/// <summary>
/// Three line join kinds in declaration order; Miter is zero and the default value.
/// </summary>
internal enum LineJoinStyle
{
	Miter,
	Bevel,
	Round
}
