/// <summary>
/// Four line cap styles valued 0 to 3, where Flat is the default.
/// </summary>
internal enum LineCap2
{
	Flat,
	Round,
	Square,
	Triangle
}
