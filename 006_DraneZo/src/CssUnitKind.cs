/// <summary>
/// Classifies CSS units into eight kinds numbered from 1, so default zero names no member.
/// </summary>
internal enum CssUnitKind {
	FontRelative = 1,
	ViewportRelative = 2,
	Length = 3,
	Angle = 4,
	Time = 5,
	Frequency = 6,
	Resolution = 7,
	Percentage = 8
}
