/// <summary>
/// Underline styles; None is 0 and so is the enum's default value.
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
