/// <summary>
/// Sums squares of numeric values: Resize resets _score to 0, each double adds value², and each
/// double with a multiplier adds value²·multiplier, so 3 with 2 adds 18. Take returns the total as
/// a NumberValue; empty and int inputs yield BoolValue.FalseInstance.
/// </summary>
internal sealed class SumOfSquaresAccumulator : CellValueCoercer
{
	private double _score;

	public SumOfSquaresAccumulator()
		: base(false, false, false)
	{
	}

	public override void Resize(int maxRow, int maxCol)
	{
		_score = 0.0;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override FormulaValue2 Take()
	{
		return new NumberValue(this._score);
	}

	protected override bool IsPrimaryAllowed()
	{
		return true;
	}

	protected override bool IsSecondaryAllowed()
	{
		return true;
	}

	protected override FormulaValue2 ResultEmpty()
	{
		return BoolValue.FalseInstance;
	}

	protected override FormulaValue2 ResultFromInt(int value)
	{
		return BoolValue.FalseInstance;
	}

	protected override FormulaValue2 ResultFromDouble(double value)
	{
		_score += value * value;
		return null;
	}

	protected override FormulaValue2 ResultFromDoubleAndInt(double value, int multiplier)
	{
		_score += value * value * multiplier;
		return null;
	}
}
