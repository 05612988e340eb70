/// <summary>
/// Unit categories numbered explicitly from FontRelative at 1 to Percentage at 8.
/// </summary>
internal enum UnitKind
{
	FontRelative = 1,
	ViewportRelative = 2,
	Length = 3,
	Angle = 4,
	Time = 5,
	Frequency = 6,
	Resolution = 7,
	Percentage = 8
}
