/*
 * Fills a 42-byte tagged axis-scale block: doubles at offsets 0, 8, 16, 24 and 32, and a flag byte
 * at 40. Each value written explicitly clears its own low flag bit, and higher bits mark a maximum
 * crossing, a log scale and reversed order.
 */
using System;
using Aspose.Cells.Charts;

internal sealed class AxisRecord3 : TaggedBlock
{
	internal AxisRecord3()
	{
		SetTag(4127);
		SetSize(42);
		Data = new byte[42];
		// Bits 0–4 start set, and WriteAxisScale clears one of them for each value it stores.
		Data[40] = 31;
		Data[41] = 1;
	}

	[BoolFlag(true)]
	internal void WriteAxisScale(Axis axis)
	{
		try
		{
			if (!axis.isAutoMinValue)
			{
				double num = ((!(axis.minValue is double)) ? ((DateTime)axis.minValue).ToOADate() : ((double)axis.minValue));
				// On a log scale the exponent is stored floored. For example, a minimum of 50
				// gives 1.699, which is stored as 1. A non-positive minimum throws.
				if (axis.IsLogarithmic)
				{
					if (!(num > 0)) throw new ArgumentOutOfRangeException("axis");
					num = Math.Log10(num);
					num = RoundDown(num);
				}
				Array.Copy(BitConverter.GetBytes(num), Data, 8);
				Data[40] &= 254;
			}
			if (!axis.IsAutoMaxValue())
			{
				double num = ((!(axis.maxValue is double)) ? ((DateTime)axis.maxValue).ToOADate() : ((double)axis.maxValue));
				if (axis.IsLogarithmic)
				{
					// The maximum is rounded up instead, so 500 gives 2.699 and is stored as 3.
					num = Math.Log10(num);
					num = RoundUp(num);
				}
				Array.Copy(BitConverter.GetBytes(num), 0, Data, 8, 8);
				Data[40] &= 253;
			}
			if (!axis.IsAutoMajorUnit())
			{
				double num = axis.MajorUnit;
				if (axis.IsLogarithmic)
				{
					num = Math.Log10(num);
				}
				Array.Copy(BitConverter.GetBytes(num), 0, Data, 16, 8);
				Data[40] &= 251;
			}
			if (!axis.IsAutoMinorUnit())
			{
				double num = axis.MinorUnit;
				if (axis.IsLogarithmic)
				{
					num = Math.Log10(num);
				}
				Array.Copy(BitConverter.GetBytes(num), 0, Data, 24, 8);
				Data[40] &= 247;
			}
			// A maximum crossing only sets bit 7, and other non-custom types write nothing.
			if (axis.CrossType == CrossType.Custom)
			{
				double num = axis.CrossAt;
				if (axis.IsLogarithmic)
				{
					num = Math.Log10(num);
				}
				Array.Copy(BitConverter.GetBytes(num), 0, Data, 32, 8);
				Data[40] &= 239;
			}
			else if (axis.CrossType == CrossType.Maximum)
			{
				Data[40] |= 128;
			}
			if (axis.IsLogarithmic)
			{
				Data[40] |= 32;
			}
			if (axis.IsPlotOrderReversed)
			{
				Data[40] |= 64;
			}
		}
		catch (Exception innerException)
		{
			throw new Exception(StringTable.GetString(-301179798), innerException);
		}
	}

	/// <summary>
	/// Ceiling through an int cast: 2.3 gives 3 and -1.3 gives -1.
	/// </summary>
	private double RoundUp(double value)
	{
		bool isPositive = value >= 0d;
		value = Math.Abs(value);
		if (isPositive)
		{
			double rounded = (int)Math.Floor(value);
			if (rounded != value)
			{
				rounded++;
			}
			return rounded;
		}
		return -(double)(int)Math.Floor(value);
	}

	/// <summary>
	/// Floor through an int cast: 2.7 gives 2 and -1.3 gives -2.
	/// </summary>
	private static double RoundDown(double value)
	{
		bool isPositive = value >= 0d;
		value = Math.Abs(value);
		if (!isPositive)
		{
			double rounded = (int)Math.Floor(value);
			if (rounded != value)
			{
				rounded++;
			}
			return -rounded;
		}
		return (int)Math.Floor(value);
	}
}
