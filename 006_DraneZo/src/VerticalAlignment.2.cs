/// <summary>
/// Five vertical alignments, with Automatic at zero and therefore the default.
/// </summary>
internal enum VerticalAlignment
{
	Automatic,
	Top,
	Center,
	Baseline,
	Bottom
}
