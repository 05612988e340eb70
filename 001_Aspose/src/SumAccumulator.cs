/*
 * Collects numbers from the CellValueCoercer base into a running integer by repeated
 * Statistics.Gcd, and Take returns that integer as a NumberValue. An empty input, an int input or
 * a value that truncates to zero yields BoolValue.FalseInstance.
 */
using System.Runtime.CompilerServices;

internal sealed class SumAccumulator : CellValueCoercer
{
	private int result;

	[SpecialName]
	public override FormulaValue2 Take()
	{
		return new NumberValue(result);
	}

	public SumAccumulator()
		: base(real: false, integer: true, error: false)
	{
	}

	public override void Resize(int init, int count)
	{
		// Starts each run from 0; the arguments are not used.
		result = 0;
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
		// The value is truncated toward zero, so 12.7 becomes 12 and 0.4 becomes 0, which yields
		// the false result.
		int num = (int)value;
		if (num == 0)
		{
			return BoolValue.FalseInstance;
		}
		
		result = Statistics.Gcd(result, num);
		return null;
	}

	protected override FormulaValue2 ResultFromDoubleAndInt(double element, int count)
	{
		int num = (int)element;
		if (num == 0)
		{
			return BoolValue.FalseInstance;
		}
		// The value is folded in count times; a count of 1 or less, including 0, folds it once.
		if (count > 1)
		{
			do
			{
				result = Statistics.Gcd(result, num);
				count--;
			}
			while (count != 0);
		}
		else
		{
			result = Statistics.Gcd(result, num);
		}

		return null;
	}
}
