/// <summary>
/// Vertical alignments with Automatic as the default 0, followed by Top, Center, Baseline and
/// Bottom.
/// </summary>
internal enum VerticalAlignment2
{
	Automatic,

	Top,

	Center,

	Baseline,

	Bottom
}
