/*
 * Converts lengths between seven units chosen by TagKind Option09 to Option15, where the
 * resolution argument sets how many Option14 units make one Option12 unit. ConvertUnit stores that
 * resolution first, and the private getters then read it to derive the ratios per Option09,
 * Option10 and Option11 unit, recomputing and storing their field on every call. Combine fixes the
 * resolution at 72, and a pair of differing kinds outside the seven throws.
 */
using System;

internal sealed class UnitConverter2 : Evaluator2
{
	/// <summary>
	/// Set by every ConvertUnit call; the ratio getters read it, so their results depend on the
	/// conversion in progress.
	/// </summary>
	private int resolution;

	private int currentResolution;

	/// <summary>
	/// This and the other ratio fields are overwritten by their getter on each call; the getters
	/// always recompute rather than reuse them.
	/// </summary>
	private double pointsPerCentimeter;

	private double pointsPerMillimeter;

	private double pointsPerQuarterMillimeter;

	private double picasPerInch;

	private double picasPerCentimeter;

	private double picasPerMillimeter;

	private double picasPerQuarterMillimeter;

	private double pixelsPerInch;

	private double pixelsPerCentimeter;

	private double pixelsPerMillimeter;

	private double pixelsPerQuarterMillimeter;

	private int GetResolution()
	{
		currentResolution = resolution;
		return currentResolution;
	}

	private double GetPointsPerCentimeter()
	{
		// At resolution 72 this gives 72 / 2.54 ≈ 28.35; dividing by 25.4 or 101.6 instead gives
		// the ratio per Option10 or Option11 unit.
		pointsPerCentimeter = GetResolution() / 2.54;
		return pointsPerCentimeter;
	}

	private double GetPointsPerMillimeter()
	{
		pointsPerMillimeter = GetResolution() / 25.4;
		return pointsPerMillimeter;
	}

	private double GetPointsPerQuarterMillimeter()
	{
		pointsPerQuarterMillimeter = GetResolution() / 101.6;
		return pointsPerQuarterMillimeter;
	}

	private double GetPicasPerInch()
	{
		// Twelve Option14 units make one Option13 unit, so at 72 this is 6.
		picasPerInch = GetResolution() / 12.0;
		return picasPerInch;
	}

	private double GetPicasPerCentimeter()
	{
		picasPerCentimeter = GetPointsPerCentimeter() / 12.0;
		return picasPerCentimeter;
	}

	private double GetPicasPerMillimeter()
	{
		picasPerMillimeter = GetPointsPerMillimeter() / 12.0;
		return picasPerMillimeter;
	}

	private double GetPicasPerQuarterMillimeter()
	{
		// One Option09 unit is 40 Option11 units, so at 72 this is 28.35 / 12 / 40 ≈ 0.059.
		picasPerQuarterMillimeter = GetPicasPerCentimeter() / 40.0;
		return picasPerQuarterMillimeter;
	}

	private double GetPixelsPerInch()
	{
		// An Option15 unit is 0.75 of an Option14 unit, so at 72 this is 96.
		pixelsPerInch = GetResolution() / 0.75;
		return pixelsPerInch;
	}

	private double GetPixelsPerCentimeter()
	{
		pixelsPerCentimeter = GetPointsPerCentimeter() / 0.75;
		return pixelsPerCentimeter;
	}

	private double GetPixelsPerMillimeter()
	{
		pixelsPerMillimeter = GetPointsPerMillimeter() / 0.75;
		return pixelsPerMillimeter;
	}

	private double GetPixelsPerQuarterMillimeter()
	{
		pixelsPerQuarterMillimeter = GetPixelsPerCentimeter() / 40.0;
		return pixelsPerQuarterMillimeter;
	}

	public override bool Evaluate(TagKind kind)
	{
		// True for exactly the seven kinds ConvertUnit handles.
		if (kind != TagKind.Option09 && kind != TagKind.Option10 && kind != TagKind.Option11 && kind != TagKind.Option13 && kind != TagKind.Option14 && kind != TagKind.Option15)
		{
			return kind == TagKind.Option12;
		}
		return true;
	}

	public override double Combine(double value, TagKind from, TagKind to)
	{
		// At 72, one Option12 unit converts to 72 Option14 units and 96 Option15 units.
		return ConvertUnit(value, from, 72, to);
	}

	public double ConvertUnit(double value, TagKind from, int resolution, TagKind to)
	{
		// Stored before any branch because the ratio getters read it.
		this.resolution = resolution;
		// Equal kinds return the value unchanged, even kinds the branches below do not handle.
		if (from == to)
		{
			return value;
		}
		if (TagKind.Option09 == from)
		{
			if (TagKind.Option10 == to)
			{
				return value * 10.0;
			}
			if (TagKind.Option14 == to)
			{
				return value * GetPointsPerCentimeter();
			}
			if (TagKind.Option11 == to)
			{
				return value * 40.0;
			}
			if (TagKind.Option12 == to)
			{
				// Conversions among Option09 to Option12 use fixed factors such as 10, 40, 2.54
				// and 101.6 and ignore the resolution.
				return value / 2.54;
			}
			if (TagKind.Option13 == to)
			{
				return value * GetPicasPerCentimeter();
			}
			if (TagKind.Option15 == to)
			{
				return value * GetPixelsPerCentimeter();
			}
		}
		if (TagKind.Option10 == from)
		{
			if (TagKind.Option09 == to)
			{
				return value / 10.0;
			}
			if (TagKind.Option11 == to)
			{
				return value * 4.0;
			}
			if (TagKind.Option12 == to)
			{
				return value / 25.4;
			}
			if (TagKind.Option13 == to)
			{
				return value * GetPicasPerMillimeter();
			}
			if (TagKind.Option14 == to)
			{
				return value * GetPointsPerMillimeter();
			}
			if (TagKind.Option15 == to)
			{
				return value * GetPixelsPerMillimeter();
			}
		}
		if (TagKind.Option11 == from)
		{
			if (TagKind.Option09 == to)
			{
				return value / 40.0;
			}
			if (TagKind.Option10 == to)
			{
				return value / 4.0;
			}
			if (TagKind.Option12 == to)
			{
				return value / 101.6;
			}
			if (TagKind.Option13 == to)
			{
				return value * GetPicasPerQuarterMillimeter();
			}
			if (TagKind.Option14 == to)
			{
				return value * GetPointsPerQuarterMillimeter();
			}
			if (TagKind.Option15 == to)
			{
				return value * GetPixelsPerQuarterMillimeter();
			}
		}
		if (TagKind.Option12 == from)
		{
			if (TagKind.Option14 == to)
			{
				// Paths linking Option13, Option14 or Option15 to the other four kinds scale with
				// the resolution, so 2 units here at resolution 300 give 600; conversions among
				// Option13 to Option15 use fixed factors such as 12, 16 and 0.75.
				return value * GetResolution();
			}
			if (TagKind.Option09 == to)
			{
				return value * 2.54;
			}
			if (TagKind.Option11 == to)
			{
				return value * 101.6;
			}
			if (TagKind.Option10 == to)
			{
				return value * 25.4;
			}
			if (TagKind.Option13 == to)
			{
				return value * GetPicasPerInch();
			}
			if (TagKind.Option15 == to)
			{
				return value * GetPixelsPerInch();
			}
		}
		if (TagKind.Option13 == from)
		{
			if (TagKind.Option14 == to)
			{
				return value * 12.0;
			}
			if (TagKind.Option12 == to)
			{
				return value / GetPicasPerInch();
			}
			if (TagKind.Option09 == to)
			{
				// Dividing by the forward ratio inverts it: at 72, 6 / (28.35 / 12) ≈ 2.54
				// Option09 units.
				return value / GetPicasPerCentimeter();
			}
			if (TagKind.Option10 == to)
			{
				return value / GetPicasPerMillimeter();
			}
			if (TagKind.Option11 == to)
			{
				return value / GetPicasPerQuarterMillimeter();
			}
			if (TagKind.Option15 == to)
			{
				// Twelve points per pica at 0.75 point per pixel makes 12 / 0.75 = 16.
				return value * 16.0;
			}
		}
		if (TagKind.Option14 == from)
		{
			if (TagKind.Option13 == to)
			{
				return value / 12.0;
			}
			if (TagKind.Option12 == to)
			{
				return value / GetResolution();
			}
			if (TagKind.Option15 == to)
			{
				return value / 0.75;
			}
			if (TagKind.Option09 == to)
			{
				return value / GetPointsPerCentimeter();
			}
			if (TagKind.Option10 == to)
			{
				return value / GetPointsPerMillimeter();
			}
			if (TagKind.Option11 == to)
			{
				return value / GetPointsPerQuarterMillimeter();
			}
		}
		if (TagKind.Option15 == from)
		{
			if (TagKind.Option14 == to)
			{
				return value * 0.75;
			}
			if (TagKind.Option09 == to)
			{
				return value / GetPixelsPerCentimeter();
			}
			if (TagKind.Option10 == to)
			{
				return value / GetPixelsPerMillimeter();
			}
			if (TagKind.Option11 == to)
			{
				return value / GetPixelsPerQuarterMillimeter();
			}
			if (TagKind.Option12 == to)
			{
				return value / GetPixelsPerInch();
			}
			if (TagKind.Option13 == to)
			{
				return value / 16.0;
			}
		}
		// Reached when the kinds differ and either one is outside the seven handled ones.
		throw new ApplicationException(StringDecoder2.GetString(1580494427));
	}
}
