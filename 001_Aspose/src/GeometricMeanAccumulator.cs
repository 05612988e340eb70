/*
 * Computes a geometric mean. Each positive value multiplies a running product and adds to a count,
 * and Take returns the count-th root of that product.
 */
using System;

internal sealed class GeometricMeanAccumulator : CellValueCoercer
{
	private int count;

	private double product = 1.0;

	public GeometricMeanAccumulator() : base(false, false, false)
	{
	}

	/// <summary>
	/// Clears the running state before a new set of values; the two arguments are not used.
	/// </summary>
	public override void Resize(int c, int e)
	{
		this.count = 0;
		this.product = 1.0;
	}

	public override FormulaValue2 Take()
	{
		// With no values since the last reset, the result is the error value rather than a root of
		// 1.
		bool flag = this.count < 1;
		FormulaValue2 result;
		if (flag)
		{
			result = ErrorValue.agsa;
		}
		else
		{
			result = new NumberValue(Math.Pow(this.product, 1.0 / (double)this.count));
		}
		return result;
	}

	protected override bool IsPrimaryAllowed()
	{
		return false;
	}

	protected override bool IsSecondaryAllowed()
	{
		return false;
	}

    protected override FormulaValue2 ResultEmpty()
	{
		return ErrorValue.agsa;
	}

	protected override FormulaValue2 ResultFromInt(int c)
	{
		return ErrorValue.agsa;
	}

	protected override FormulaValue2 ResultFromDouble(double c)
	{
		// Zero or negative input gives the error value and leaves count and product alone; a kept
		// value returns null.
		bool flag = c <= 0.0;
		FormulaValue2 result;
		if (flag)
		{
			result = ErrorValue.agsa;
		}
		else
		{
			this.count++;
			this.product *= c;
			result = null;
		}
		return result;
	}

	protected override FormulaValue2 ResultFromDoubleAndInt(double c, int e)
	{
		bool flag = c <= 0.0;
		FormulaValue2 result;
		if (flag)
		{
			result = ErrorValue.agsa;
		}
		else
		{
			// A value repeated e times counts e times; e.g. c = 2, e = 3 multiplies the product by
			// 8 and adds 3 to the count.
			this.count += e;
			bool flag2 = e > 1;
			if (flag2)
			{
				this.product *= Math.Pow(c, (double)e);
			}
			else
			{
				this.product *= c;
			}
			result = null;
		}
		return result;
	}
}
