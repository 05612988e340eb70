/*
 * Accumulates a discounted sum of numeric cells and returns the total as a NumberValue from Take.
 * Each value is divided by (1 + rate) raised to its 1-based position in the sequence. Empty cells,
 * counted runs and zero values still move the position forward without adding to the total.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class DecayingSeries : CellValueCoercer
{
	private int Period;

	private double Total;

	private readonly double DiscountBase;

	public DecayingSeries(bool flag, double rate)
		: base(flag, false, false)
	{
		DiscountBase = rate + 1.0;
	}

	/// <summary>
	/// Ignores its arguments and clears both the position and the total, so one instance can be
	/// reused for new input.
	/// </summary>
	public override void Resize(int rows, int columns)
	{
		Period = 0;
		Total = 0.0;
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
		Period++;
		return null;
	}

	protected override FormulaValue2 ResultFromInt(int count)
	{
		Period += count;
		return null;
	}

	protected override FormulaValue2 ResultFromDouble(double value)
	{
		Period++;
		if (value != 0.0)
		{
			// With rate 0.1, DiscountBase is 1.1, so values 100 then 100 give 100/1.1 + 100/1.21 ≈
			// 90.91 + 82.64 = 173.55.
			Total += value / Math.Pow(DiscountBase, (double)Period);
		}
		return null;
	}

	protected override FormulaValue2 ResultFromDoubleAndInt(double value, int count)
	{
		if (value != 0.0)
		{
			if (count > 1)
			{
				do
				{
					Period++;
					Total += value / Math.Pow(DiscountBase, (double)Period);
					count--;
				}
				while (count != 0);
			}
			else
			{
				Period++;
				Total += value / Math.Pow(DiscountBase, (double)Period);
			}
		}
		else
		{
			Period += count;
		}
		return null;
	}

	[SpecialName]
	public override FormulaValue2 Take()
	{
		return new NumberValue(Total);
	}
}
