/// <summary>
/// A binary formula whose value is the sum of its two arguments.
/// </summary>
internal sealed class CombinedFormula : BinaryOperation
{
	/// <param name="a"> argument a. </param>
	/// <param name="b"> argument b. </param>
	public CombinedFormula(FunctionArgument a, FunctionArgument b) : base(a, b)
	{
	}

	/// <summary>
	/// Both arguments are always evaluated, left before right; e.g. 2 and 3.5 give 5.5.
	/// </summary>
	public override double Evaluate(EvalContext e, NamedItemRegistry page)
	{
		double maxA = left.Evaluate(e, page);
		double maxB = right.Evaluate(e, page);

		return maxA + maxB;
	}

	public override string GetOperatorText()
	{
		return StringTable.GetString2(-231419861);
	}
}
