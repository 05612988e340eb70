/// <summary>
/// Automatic is 0 and the default, followed by Top, Center, Baseline and Bottom.
/// </summary>
internal enum VerticalAlignment2
{
	Automatic = 0,
	Top = 1,
	Center = 2,
	Baseline = 3,
	Bottom = 4
}
