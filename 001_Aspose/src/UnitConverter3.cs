/*
 * Converts lengths between cm, inches, points, pixels, EMU and twips, mostly by way of points at
 * 72 per inch and EmuPerPoint per point, and maps fractions to and from fixed-point integers.
 * Pixel math reads GetDpi, except in methods that take an explicit scale or dpi and in FromPoints,
 * ParseLengthToPixels, EmuToPixelsScaled and the PixelsToEmu methods, which read CellsHelper.DPI.
 * Most integer results add 0.5 before the cast.
 */
using System;
using Aspose.Cells;

internal sealed class UnitConverter3
{
	/// <summary>
	/// This field is not readonly, so changing it shifts every method that reads it, but
	/// EmuToPixelsInt and EmuToPixels divide by the literal 12700 and do not follow.
	/// </summary>
	internal static double EmuPerPoint = 12700.0;

	internal static int GetDpi()
	{
		return (int)DpiHelper.GetDpi();
	}

	/// <summary>
	/// Equal units return value untouched, which also skips the whole-pixel truncation in
	/// FromPoints; 1 inch to Pixel, for example, becomes 72 points and then 96 when CellsHelper.DPI
	/// is 96.
	/// </summary>
	internal static double ConvertUnits(double value, CellsUnitType fromUnit, CellsUnitType toUnit)
	{
		if (fromUnit == toUnit)
		{
			return value;
		}
		return FromPoints(ToPoints(value, fromUnit), toUnit);
	}

	internal static double ToPoints(double value, CellsUnitType unit)
	{
		switch (unit)
		{
		case CellsUnitType.Cm:
			return value / 2.54 * 72.0;
		case CellsUnitType.Inch:
			return value * 72.0;
		case CellsUnitType.Point:
			return value;
		case CellsUnitType.Pixel:
			return ScaleToPoints(value, (double)GetDpi());
		default:
			return value;
		}
	}

	internal static double FromPoints(double value, CellsUnitType unit)
	{
		switch (unit)
		{
		case CellsUnitType.Cm:
			return value / 72.0 * 2.54;
		case CellsUnitType.Inch:
			return value / 72.0;
		case CellsUnitType.Point:
			return value;
		case CellsUnitType.Pixel:
			// The result is double but is truncated to whole pixels: 10 points at 96 DPI is 13.33,
			// returned as 13.
			return (int)(value / 72.0 * CellsHelper.DPI);
		default:
			return value;
		}
	}

	internal static int ToEmuFromScale(double value, int scale)
	{
		// value/scale gives inches, times 72 gives points, and times EmuPerPoint gives EMU, so 96
		// at scale 96 is 914400.
		return (int)(value / (double)scale * 72.0 * EmuPerPoint + 0.5);
	}

	internal static long ToEmuLong(double value, int scale)
	{
		return (long)(value / (double)scale * 72.0 * EmuPerPoint + 0.5);
	}

	internal static int EmuToPixelsInt(double value, int scale)
	{
		return (int)(value / 12700.0 / 72.0 * (double)scale + 0.5);
	}

	internal static double EmuToPixels(double value, int scale)
	{
		return value / 12700.0 / 72.0 * (double)scale;
	}

	internal static int PointsToPixelsInt(double value)
	{
		// The 0.05 nudge, not 0.5, keeps this close to truncation: 72 points at 96 DPI gives 96.
		return (int)((value + 0.05) / 72.0 * (double)GetDpi());
	}

	internal static int TwipsToPixels(int value)
	{
		// Adds one twip before truncating: 1440 twips at 96 DPI is 96.07, so the result is 96
		// pixels.
		return (int)((double)(value + 1) / 1440.0 * (double)GetDpi());
	}

	internal static double RoundTwipsToPoints(int value)
	{
		// Snaps the length to whole pixels at GetDpi and converts back to points: 1440 twips at 96
		// DPI floors to 96 pixels, which is 72 points.
		return Math.Floor((double)(value + 1) / 1440.0 * (double)GetDpi()) / (double)GetDpi() * 72.0;
	}

	internal static int ScaleToDpiRounded(double value)
	{
		return (int)(value * (double)GetDpi() + 0.5);
	}

	internal static double PixelsToInches(double value)
	{
		return value / (double)GetDpi();
	}

	internal static int CentimetersToPixels(double value)
	{
		return (int)(value * (double)GetDpi() / 2.54 + 0.5);
	}

	internal static double CmToInches(double value)
	{
		return value / 2.54;
	}

	internal static double MmToInches(double value)
	{
		return value / 25.4;
	}

	internal static double PixelsToCm(int value)
	{
		return (double)value * 2.54 / (double)GetDpi();
	}

	internal static double PointsToMm(double value)
	{
		return value / 72.0 * 25.4;
	}

	internal static double ParseLengthToPixels(string value)
	{
		// Targets the same table unit that ParseLength uses when the text has no suffix, at
		// CellsHelper.DPI.
		return ParseLength(value, StringTable.xjd(-301252980), (int)CellsHelper.DPI);
	}

	/// <summary>
	/// Cuts the text at the first marker, gives -1 for a trailing percent, takes a two-letter suffix
	/// as the source unit unless the last two chars are digits or a dot and a digit, converts to
	/// points, then to targetUnit.
	/// </summary>
	internal static double ParseLength(string value, string targetUnit, int dpi)
	{
		int num = value.IndexOf(StringTable.xjd(-301955135));
		if (num != -1)
		{
			value = value.Substring(0, num);
		}
		// This is the default unit when no suffix is cut, and a number in it is scaled by 72/dpi
		// into points.
		string textA = StringTable.xjd(-301252980);
		if (value.Length > 2)
		{
			if (value[value.Length - 1] == '%')
			{
				return -1.0;
			}
			char c = value[value.Length - 2];
			char c2 = value[value.Length - 1];
			// A suffix is taken when the last char is not a digit, or when the char before it is
			// neither a digit nor a dot, so "12.5" stays whole while "10ab" splits into "10" and
			// "ab".
			if ((c < '0' || c > '9') && c != '.' || c2 < '0' || c2 > '9')
			{
				textA = value.Substring(value.Length - 2);
				value = value.Substring(0, value.Length - 2).Replace(StringTable.xjd(-301353964), string.Empty);
			}
			if (value.Length > 2 && value[value.Length - 1] == '%')
			{
				return -1.0;
			}
		}
		double num2 = EnumStringConverter.adbd(value);
		if (StringTable.xjd(-301252980).Equals(textA))
		{
			num2 = num2 * 72.0 / (double)dpi;
		}
		else if (!StringTable.xjd(-301412079).Equals(textA))
		{
			if (StringTable.xjd(-301452304).Equals(textA))
			{
				num2 *= 72.0;
			}
			else if (StringTable.xjd(-301416426).Equals(textA))
			{
				// Here 25.4 gives 72 points, so this unit is one tenth of the unit in the next
				// branch.
				num2 = num2 / 10.0 / 2.54 * 72.0;
			}
			else if (StringTable.xjd(-301265325).Equals(textA))
			{
				num2 = num2 / 2.54 * 72.0;
			}
		}
		if (StringTable.xjd(-301252980).Equals(targetUnit))
		{
			num2 = num2 * (double)dpi / 72.0;
		}
		else if (StringTable.xjd(-301452304).Equals(targetUnit))
		{
			num2 /= 72.0;
		}
		else if (StringTable.xjd(-301416426).Equals(targetUnit))
		{
			num2 = num2 / 72.0 * 2.54 * 10.0;
		}
		else if (StringTable.xjd(-301265325).Equals(targetUnit))
		{
			num2 = num2 / 72.0 * 2.54;
		}
		return num2;
	}

	internal static double ThousandthsCmToPoints(int value)
	{
		return (double)value * 0.001 / 2.54 * 72.0;
	}

	internal static int PointsToThousandthsCm(double value)
	{
		return (int)(value / 72.0 * 2.54 * 1000.0);
	}

	internal static double EmuToPoints(int value)
	{
		return (double)value / EmuPerPoint;
	}

	internal static double EmuToPointsLong(long value)
	{
		return (double)value / EmuPerPoint;
	}

	internal static double EmuToPixelsScaled(double value)
	{
		// Rounds to a whole number through PointsScaleToInt although the return type is double:
		// 12700 EMU at 96 DPI is 1.33, returned as 1.
		return PointsScaleToInt(value / EmuPerPoint, CellsHelper.DPI);
	}

	internal static int PointsToEmu(double value)
	{
		return (int)(value * EmuPerPoint + 0.5);
	}

	internal static long PointsToEmuLong(double value)
	{
		return (long)(value * EmuPerPoint + 0.5);
	}

	internal static int PixelsToEmu(double value)
	{
		return (int)(value / CellsHelper.DPI * 72.0 * EmuPerPoint + 0.5);
	}

	internal static long PixelsToEmuLong(double value)
	{
		return (long)(value / CellsHelper.DPI * 72.0 * EmuPerPoint + 0.5);
	}

	internal static int PointsScaleToInt(double value, double scale)
	{
		return (int)(value * scale / 72.0 + 0.5);
	}

	internal static double PointsToInches(double value)
	{
		return value / 72.0;
	}

	internal static double InchesToPoints(double value)
	{
		return value * 72.0;
	}

	internal static double ScaleToPoints(double value, double scale)
	{
		return value / scale * 72.0;
	}

	internal static double FromScaledInt(int value)
	{
		return (double)value / (double)WorkbookConstants.MillisecondsPerMinute;
	}

	internal static int ToScaledInt(double value)
	{
		return (int)(value * (double)WorkbookConstants.MillisecondsPerMinute);
	}

	internal static int FractionToPercentInt(double value)
	{
		// Rounds half up only for nonnegative input: 0.125 gives 13, but -0.125 gives -12 because
		// the cast truncates toward zero.
		return (int)(value * 100.0 + 0.5);
	}

	internal static double PercentToFraction(int value)
	{
		return (double)value / 100.0;
	}

	internal static int FractionToHundredThousandths(double value)
	{
		return (int)(value * 100000.0 + 0.5);
	}

	internal static int FractionToFourThousandths(double value)
	{
		return (int)(value * 4000.0 + 0.5);
	}

	internal static double FourThousandthsToFraction(double value)
	{
		return value / 4000.0;
	}

	internal static double HundredThousandthsToFraction(double value)
	{
		return value / 100000.0;
	}

	internal static int FractionToThousandthsInt(double value)
	{
		return (int)(value * 1000.0 + 0.5);
	}

	internal static double ThousandthsToFraction(double value)
	{
		return value / 1000.0;
	}
}
