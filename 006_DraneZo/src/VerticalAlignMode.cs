/// <summary>
/// Vertical alignment modes numbered 0 to 6; NormalVertical is the default.
/// </summary>
internal enum VerticalAlignMode {
	NormalVertical = 0,
	Top = 1,
	Cap = 2,
	Half = 3,
	Base = 4,
	Bottom = 5,
	ContinuousVertical = 6
}
