/// <summary>
/// Categories of CSS units numbered from 1, so the default zero value matches no member.
/// </summary>
internal enum CssUnit2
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
