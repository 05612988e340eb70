/// <summary>
/// Groups CSS units into eight categories numbered from 1, so zero matches no category.
/// </summary>
internal enum CssUnitType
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
