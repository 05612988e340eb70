/// <summary>
/// Four values numbered 0 to 3 in declaration order, so a default value is Flat.
/// </summary>
internal enum LineJoinStyle2
{
	Flat,
	Round,
	Square,
	Triangle
}
