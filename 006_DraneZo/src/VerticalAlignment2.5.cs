/// <summary>
/// Vertical alignment choices; Automatic is zero, so it is the default.
/// </summary>
internal enum VerticalAlignment2
{
	Automatic,
	Top,
	Center,
	Baseline,
	Bottom
}
