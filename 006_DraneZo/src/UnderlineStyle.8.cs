/// <summary>
/// Underline styles: None is zero, then Words, then single, double, heavy, dotted, dashed and wavy
/// variants, ending at DoubleWavy.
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
