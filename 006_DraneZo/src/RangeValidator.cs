/// <summary>
/// Compares a value with the inclusive range minimum to maximum.
/// </summary>
internal sealed class RangeValidator : ValueMapper
{
	readonly int minimum;
	readonly int maximum;
	public RangeValidator(int minScale, int maxScale)
	{
		minimum = minScale;
		maximum = maxScale;
	}

	/// <summary>
	/// Evaluates value.
	/// </summary>
	/// <param name="value">A value.</param>
	/// <returns>An int. 1 for "less", -1 for "more", 0 for "equal".</returns>
	public override int CompareTo(int value)
	{
		// Inverted signs: below the range gives 1, above gives -1, inside gives 0.
		return value < minimum ? 1 : (value > maximum ? -1 : 0);
	}
}
