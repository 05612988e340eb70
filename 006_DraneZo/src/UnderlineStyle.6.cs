/// <summary>
/// Eighteen underline styles. None is 0, so the default is None.
/// </summary>
internal enum UnderlineStyle
{
	None,
	Words,
	Single,
	Double,
	Heavy,
	Dotted,
	HeavyDotted,
	Dashed,
	HeavyDashed,
	LongDashed,
	HeavyLongDashed,
	DotDash,
	HeavyDotDash,
	DotDotDash,
	HeavyDotDotDash,
	Wavy,
	HeavyWavy,
	DoubleWavy
}
