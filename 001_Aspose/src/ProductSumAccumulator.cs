/*
 * Sums the products of number pairs for a formula. Reset starts the sum at zero, and GetResult
 * returns the sum as a number.
 */
using System.Runtime.CompilerServices;
internal sealed class ProductSumAccumulator : AccumulatorBase
{
	private double sum;

	[SpecialName]
	public override FormulaValue2 GetZero()
	{
		return ErrorValue.ValueError;
	}

	public override void Reset()
	{
		sum = 0.0;
	}

	/// <summary>
	/// Returns true when either operand is zero, since such a pair adds nothing to the sum.
	/// </summary>
	public override bool IsZeroProduct(double first, double second)
	{
		if (first != 0.0)
		{
			return second == 0.0;
		}
		return true;
	}

	public override bool IsZeroOperand(double first, double second)
	{
		if (first != 0.0)
		{
			return second == 0.0;
		}
		return true;
	}

	public override FormulaValue2 Accumulate(double first, double second)
	{
		sum += first * second;
		return null;
	}

	public override FormulaValue2 AccumulateWeighted(double first, double second, int count)
	{
		// The weighted form adds count copies of the product at once: 2 * 3 with a count of 4 adds
		// 24.
		sum += first * second * (double)count;
		return null;
	}

	[SpecialName]
	public override FormulaValue2 GetResult()
	{
		return ValueConverter2.ToNumberFromDouble(sum);
	}

	[SpecialName]
	public override FormulaValue2 GetOne()
	{
		return ErrorValue.ValueError;
	}
}
