/*
 * Converts lengths among centimetres, millimetres, quarter-millimetres, inches, picas, points and
 * pixels. Compare is the IComparer entry point and fixes the dpi at 72. Convert stores the dpi in
 * m_dpi so the helper methods can derive per-unit factors from it, then picks a factor by the
 * source and target units. Metric and inch pairs use fixed ratios, while most point, pica and
 * pixel conversions scale with the dpi. Equal units return the value unchanged, and any pair that
 * matches no branch throws ApplicationException.
 */
using System;

internal sealed class UnitConverter2 : IComparer
{
	/// <summary>
	/// Written at the start of every Convert call and read by each factor helper. It is 0 until the
	/// first conversion.
	/// </summary>
	private int m_dpi;

	private int DotsPerInch()
	{
		return m_dpi;
	}

	/// <summary>
	/// Dots per centimetre is dpi / 2.54. At 72 dpi that is about 28.35, so 1 cm converts to about
	/// 28.35 points.
	/// </summary>
	private double DotsPerCentimeter()
	{
		return DotsPerInch() / 2.54;
	}

	private double DotsPerMillimeter()
	{
		return DotsPerInch() / 25.4;
	}

	/// <summary>
	/// 101.6 is 25.4 × 4, so this gives dots per quarter-millimetre, about 0.709 at 72 dpi.
	/// </summary>
	private double DotsPerQuarterMillimeter()
	{
		return DotsPerInch() / 101.6;
	}

	/// <summary>
	/// Twelve dots make one pica here, so at 72 dpi there are 6 picas per inch.
	/// </summary>
	private double PicasPerInch()
	{
		return DotsPerInch() / 12d;
	}

	private double PicasPerCentimeter()
	{
		return DotsPerCentimeter() / 12d;
	}

	private double PicasPerMillimeter()
	{
		return DotsPerMillimeter() / 12d;
	}

	/// <summary>
	/// Dividing a per-centimetre factor by 40 gives a per-quarter-millimetre factor, because 1 cm
	/// is 40 quarter-millimetres.
	/// </summary>
	private double PicasPerQuarterMillimeter()
	{
		return PicasPerCentimeter() / 40d;
	}

	/// <summary>
	/// Pixels are dots divided by 0.75, which gives 96 pixels per inch at 72 dpi.
	/// </summary>
	private double PixelsPerInch()
	{
		return DotsPerInch() / 0.75;
	}

	private double PixelsPerCentimeter()
	{
		return DotsPerCentimeter() / 0.75;
	}

	private double PixelsPerMillimeter()
	{
		return DotsPerMillimeter() / 0.75;
	}

	private double PixelsPerQuarterMillimeter()
	{
		return PixelsPerCentimeter() / 40d;
	}

	/// <summary>
	/// Lists the seven units that Convert handles. Any other unit reaches the throw unless from
	/// equals to.
	/// </summary>
	public override bool IsSupported(LengthUnit unit)
	{
		return unit == LengthUnit.Centimeter
			|| unit == LengthUnit.Millimeter
			|| unit == LengthUnit.QuarterMillimeter
			|| unit == LengthUnit.Pica
			|| unit == LengthUnit.Point
			|| unit == LengthUnit.Pixel
			|| unit == LengthUnit.Inch;
	}

	/// <summary>
	/// Example: 1 inch to points gives 1 × 72 = 72, and 2.54 cm to pixels gives 2.54 × (72 / 2.54 /
	/// 0.75) = 96.
	/// </summary>
	public override double Compare(double value, LengthUnit from, LengthUnit to)
	{
		return Convert(value, from, 72, to);
	}

	public double Convert(double value, LengthUnit from, int dpi, LengthUnit to)
	{
		m_dpi = dpi;

		// This check runs before any unit is examined, so even a unit that IsSupported rejects
		// passes through unchanged when both sides are equal.
		if (from == to)
		{
			return value;
		}

		if (from == LengthUnit.Centimeter)
		{
			if (to == LengthUnit.Millimeter)
			{
				return value * 10d;
			}
			if (to == LengthUnit.Point)
			{
				return value * DotsPerCentimeter();
			}
			if (to == LengthUnit.QuarterMillimeter)
			{
				return value * 40d;
			}
			if (to == LengthUnit.Inch)
			{
				return value / 2.54;
			}
			if (to == LengthUnit.Pica)
			{
				return value * PicasPerCentimeter();
			}
			if (to == LengthUnit.Pixel)
			{
				return value * PixelsPerCentimeter();
			}
		}

		if (from == LengthUnit.Millimeter)
		{
			if (to == LengthUnit.Centimeter)
			{
				return value / 10d;
			}
			if (to == LengthUnit.QuarterMillimeter)
			{
				return value * 4d;
			}
			if (to == LengthUnit.Inch)
			{
				return value / 25.4;
			}
			if (to == LengthUnit.Pica)
			{
				return value * PicasPerMillimeter();
			}
			if (to == LengthUnit.Point)
			{
				return value * DotsPerMillimeter();
			}
			if (to == LengthUnit.Pixel)
			{
				return value * PixelsPerMillimeter();
			}
		}

		if (from == LengthUnit.QuarterMillimeter)
		{
			if (to == LengthUnit.Centimeter)
			{
				return value / 40d;
			}
			if (to == LengthUnit.Millimeter)
			{
				return value / 4d;
			}
			if (to == LengthUnit.Inch)
			{
				return value / 101.6;
			}
			if (to == LengthUnit.Pica)
			{
				return value * PicasPerQuarterMillimeter();
			}
			if (to == LengthUnit.Point)
			{
				return value * DotsPerQuarterMillimeter();
			}
			if (to == LengthUnit.Pixel)
			{
				return value * PixelsPerQuarterMillimeter();
			}
		}

		if (from == LengthUnit.Inch)
		{
			if (to == LengthUnit.Point)
			{
				return value * DotsPerInch();
			}
			if (to == LengthUnit.Centimeter)
			{
				return value * 2.54;
			}
			if (to == LengthUnit.QuarterMillimeter)
			{
				return value * 101.6;
			}
			if (to == LengthUnit.Millimeter)
			{
				return value * 25.4;
			}
			if (to == LengthUnit.Pica)
			{
				return value * PicasPerInch();
			}
			if (to == LengthUnit.Pixel)
			{
				return value * PixelsPerInch();
			}
		}

		// Pica to point (×12) and pica to pixel (×16) use fixed factors. The other targets divide
		// by dpi-derived pica factors; at 72 dpi, 1 pica becomes 1/6 inch.
		if (from == LengthUnit.Pica)
		{
			if (to == LengthUnit.Point)
			{
				return value * 12d;
			}
			if (to == LengthUnit.Inch)
			{
				return value / PicasPerInch();
			}
			if (to == LengthUnit.Centimeter)
			{
				return value / PicasPerCentimeter();
			}
			if (to == LengthUnit.Millimeter)
			{
				return value / PicasPerMillimeter();
			}
			if (to == LengthUnit.QuarterMillimeter)
			{
				return value / PicasPerQuarterMillimeter();
			}
			if (to == LengthUnit.Pixel)
			{
				return value * 16d;
			}
		}

		// Point to pica and point to pixel use the fixed ratios 12 and 0.75. The metric and inch
		// targets divide by the dpi-based dot factors.
		if (from == LengthUnit.Point)
		{
			if (to == LengthUnit.Pica)
			{
				return value / 12d;
			}
			if (to == LengthUnit.Inch)
			{
				return value / DotsPerInch();
			}
			if (to == LengthUnit.Pixel)
			{
				return value / 0.75;
			}
			if (to == LengthUnit.Centimeter)
			{
				return value / DotsPerCentimeter();
			}
			if (to == LengthUnit.Millimeter)
			{
				return value / DotsPerMillimeter();
			}
			if (to == LengthUnit.QuarterMillimeter)
			{
				return value / DotsPerQuarterMillimeter();
			}
		}

		// These invert the point and pica conversions: ×0.75 to points, ÷16 to picas, and division
		// by the pixel factors for the metric and inch targets.
		if (from == LengthUnit.Pixel)
		{
			if (to == LengthUnit.Point)
			{
				return value * 0.75;
			}
			if (to == LengthUnit.Centimeter)
			{
				return value / PixelsPerCentimeter();
			}
			if (to == LengthUnit.Millimeter)
			{
				return value / PixelsPerMillimeter();
			}
			if (to == LengthUnit.QuarterMillimeter)
			{
				return value / PixelsPerQuarterMillimeter();
			}
			if (to == LengthUnit.Inch)
			{
				return value / PixelsPerInch();
			}
			if (to == LengthUnit.Pica)
			{
				return value / 16d;
			}
		}

		// Reached only when the units differ and no branch matches the pair, for example when a
		// unit outside the seven listed above is used.
		throw new ApplicationException(StringTable.GetString(-1036595708));
	}
}
