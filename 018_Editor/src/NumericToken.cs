/// <summary>
/// A CSS value wrapping a NumericValue with that value's own unit; it reports itself as a number
/// token and prints as its value source.
/// </summary>
sealed class NumericToken : CssValue
{
	public NumericToken(NumericValue value)
		: base(value, value.GetUnit())
	{
		/*
		 * NOTE:
		 * No implementation needed
		 */
	}

	public override CssTokenKind Span()
	{
		return CssTokenKind.NumberToken;
	}

	public override string ToString()
	{
		return GetValueSource().ToString();
	}
}
