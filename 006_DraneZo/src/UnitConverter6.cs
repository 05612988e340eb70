/*
 * Static conversions among points (72 per inch), pixels (96 per inch unless a resolution is
 * given), twips (1440 per inch), EMU (12700 per point), millimetres, centimetres, thousandths,
 * 60000ths and 16.16 fixed point. Most methods are a single multiplication or division, and
 * integer results round through DataHelpers.RoundToInt. Composite methods chain the simple ones,
 * so rounding happens only at the step that returns an integer.
 */
using System;


using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Imaging;

internal static class UnitConverter6
{
	public static double PointsToPixels(double points)
	{
		// Uses 96 pixels per inch, so 12 points gives 12 / 72 * 96 = 16 pixels.
		return UnitConverter6.PointsToPixelsAtDpi(points, 96.0);
	}

	public static double PointsToPixelsAtDpi(double points, double resolution)
	{
		return points / 72.0 * resolution;
	}

	public static int PointsToRoundedPixels(double points)
	{
		// Rounds the 96 DPI result, so 9 points gives 12 pixels.
		return DataHelpers.RoundToInt(UnitConverter6.PointsToPixels(points));
	}

	public static int PointsToRoundedPixelsAtDpi(double points, double resolution)
	{
		return DataHelpers.RoundToInt(UnitConverter6.PointsToPixelsAtDpi(points, resolution));
	}

	public static int PointsToCeilingPixels(double points, double resolution)
	{
		// Rounds up and never returns less than 1. At 96 DPI, 0.1 point (0.133 pixels) gives 1,
		// and zero or negative input also gives 1.
		return Math.Max((int)Math.Ceiling(UnitConverter6.PointsToPixelsAtDpi(points, resolution)), 1);
	}

	public static Size SizeToPixels(SizeF size, float resolutionX, double resolutionY)
	{
		// Both resolutions must be above zero; a zero or negative value throws before any
		// conversion.
		if (resolutionX <= 0f)
		{
			throw new ArgumentOutOfRangeException("Resolution should be positive value");
		}
		if (resolutionY <= 0.0)
		{
			throw new ArgumentOutOfRangeException("Resolution should be positive value");
		}
		return new Size(UnitConverter6.PointsToRoundedPixelsAtDpi((double)(size.Width * resolutionX), resolutionY), UnitConverter6.PointsToRoundedPixelsAtDpi((double)(size.Height * resolutionX), resolutionY));
	}

	public static double PointsToMicrometers(double points)
	{
		// The divisor is about 72 / 25400, the number of points in one micrometre, so 1 point
		// gives about 352.8.
		return points / 0.0028346457984298468;
	}

	public static int PointsToRoundedMicrometers(double points)
	{
		return DataHelpers.RoundToInt(UnitConverter6.PointsToMicrometers(points));
	}

	public static double PixelsToPoints(double pixels)
	{
		return UnitConverter6.PixelsToPointsAtDpi(pixels, 96.0);
	}

	public static RectangleF PixelRectangleToPoints(RectangleF rect)
	{
		// FromLTRB converts each edge separately, so width and height are derived from the
		// converted edges.
		return RectangleF.FromLTRB((float)UnitConverter6.PixelsToPoints((double)rect.Left), (float)UnitConverter6.PixelsToPoints((double)rect.Top), (float)UnitConverter6.PixelsToPoints((double)rect.Right), (float)UnitConverter6.PixelsToPoints((double)rect.Bottom));
	}

	public static double PixelsToPointsAtDpi(double pixels, double resolution)
	{
		return pixels / resolution * 72.0;
	}

	public static int PixelsToTwips(double pixels, double resolution)
	{
		// At 96 DPI, 96 pixels is one inch, which gives 1440 twips.
		return DataHelpers.RoundToInt(pixels / resolution * 1440.0);
	}

	public static int ProportionalRounded(double pixels, double resolutionDpi, double lineWidth)
	{
		return DataHelpers.RoundToInt(pixels * lineWidth / resolutionDpi);
	}

	public static double InchesToPoints(double inches)
	{
		return inches * 72.0;
	}

	public static double PointsToInches(double points)
	{
		return points / 72.0;
	}

	public static double MillimetersToPoints(double millimeters)
	{
		// Uses 72 / 25.4 points per millimetre, so 25.4 mm gives 72.
		return millimeters * 2.834645669291339;
	}

	public static double PointsToMillimeters(double points)
	{
		return points / 2.834645669291339;
	}

	public static int MillimetersToTwips(double millimeters)
	{
		// Uses 1440 / 25.4 twips per millimetre, so 25.4 mm gives 1440.
		return DataHelpers.RoundToInt(millimeters * 56.69291338582678);
	}

	public static int MillimetersToRoundedPixels(double millimeters)
	{
		return DataHelpers.RoundToInt(UnitConverter6.MillimetersToPixels(millimeters));
	}

	public static double MillimetersToPixels(double millimeters)
	{
		return millimeters * 96.0 / 25.4;
	}

	public static double InchesToPixels(double inches)
	{
		return inches * 96.0;
	}

	public static double CentimetersToPoints(double centimeters)
	{
		// Ten times the millimetre factor, 720 / 25.4 points per centimetre.
		return centimeters * 28.34645669291339;
	}

	public static double PointsToCentimeters(double points)
	{
		return points / 28.34645669291339;
	}

	public static double FeetToInches(double feet)
	{
		return feet * 12.0;
	}

	public static int ScaleByTwoPointFour(int value)
	{
		// Multiplies by 2.4 before rounding, so 5 gives 12.
		return DataHelpers.RoundToInt((double)value * 240.0 / 100.0);
	}

	public static double InchesToFeet(double inches)
	{
		return inches / 12.0;
	}

	public static int DoubleAndRound(double value)
	{
		return DataHelpers.RoundToInt(value * 2.0);
	}

	public static double HalfValue(int value)
	{
		return (double)value / 2.0;
	}

	public static int EightTimesRounded(double value)
	{
		return DataHelpers.RoundToInt(value * 8.0);
	}

	public static double EighthsToValue(int value)
	{
		return (double)value / 8.0;
	}

	public static int MultiplyByTwoPointFiveRounded(int value)
	{
		return DataHelpers.RoundToInt((double)value * 2.5);
	}

	public static int TwentyTimesRounded(double value)
	{
		return DataHelpers.RoundToInt(value * 20.0);
	}

	public static double DivideByTwenty(int value)
	{
		return (double)value / 20.0;
	}

	public static double DivideByTwentyDouble(double value)
	{
		return value / 20.0;
	}

	public static double TwipsToMillimeters(int twips)
	{
		return (double)twips / 56.69291338582678;
	}

	public static double ScaleDownByTwoPointFour(int value)
	{
		return (double)value / 240.0;
	}

	public static int TwentiethsToRoundedPixels(int value)
	{
		// Twentieths of a point go to points and then to pixels: 240 gives 12 points and 16
		// pixels.
		return UnitConverter6.PointsToRoundedPixels(UnitConverter6.DivideByTwenty(value));
	}

	public static int InchesToTwips(double inches)
	{
		return DataHelpers.RoundToInt(inches * 1440.0);
	}

	public static int EmuToTwips(int emu)
	{
		// There are 635 EMU per twip, since 12700 EMU per point divided by 20 twips per point is
		// 635; 1270 gives 2.
		return DataHelpers.RoundToInt((double)emu / 635.0);
	}

	public static int TwipsToEmu(int twips)
	{
		return DataHelpers.RoundToInt((double)twips * 635.0);
	}

	public static int PointsToEmu(double points)
	{
		return DataHelpers.RoundToInt(points * 12700.0);
	}

	public static RectangleF RectanglePointsToEmu(RectangleF rect)
	{
		return RectangleF.FromLTRB((float)UnitConverter6.PointsToEmu((double)rect.Left), (float)UnitConverter6.PointsToEmu((double)rect.Top), (float)UnitConverter6.PointsToEmu((double)rect.Right), (float)UnitConverter6.PointsToEmu((double)rect.Bottom));
	}

	public static double EmuToPoints(int emu)
	{
		return (double)emu / 12700.0;
	}

	public static double EmuToPointsDouble(double emu)
	{
		return emu / 12700.0;
	}

	public static RectangleF RectangleEmuToPoints(RectangleF rect)
	{
		// Converts the width and height rather than the far edges; with a linear scale both give
		// the same rectangle apart from float rounding.
		return new RectangleF((float)UnitConverter6.EmuToPointsDouble((double)rect.Left), (float)UnitConverter6.EmuToPointsDouble((double)rect.Top), (float)UnitConverter6.EmuToPointsDouble((double)rect.Width), (float)UnitConverter6.EmuToPointsDouble((double)rect.Height));
	}

	public static double PixelsToEmu(int pixels)
	{
		// Pixels become points at 96 DPI, and rounding happens at the EMU step: 1 pixel is 0.75
		// point, which is 9525 EMU.
		return (double)UnitConverter6.PointsToEmu(UnitConverter6.PixelsToPoints((double)pixels));
	}

	public static double PixelsToEmuAtDpi(int pixels, double resolution)
	{
		return (double)UnitConverter6.PointsToEmu(UnitConverter6.PixelsToPointsAtDpi((double)pixels, resolution));
	}

	public static RectangleF RectangleToEmuAtDpi(RectangleF rect, double resolution)
	{
		// Each edge is truncated to int before conversion, so 10.9 pixels is treated as 10.
		return RectangleF.FromLTRB((float)UnitConverter6.PixelsToEmuAtDpi((int)rect.Left, resolution), (float)UnitConverter6.PixelsToEmuAtDpi((int)rect.Top, resolution), (float)UnitConverter6.PixelsToEmuAtDpi((int)rect.Right, resolution), (float)UnitConverter6.PixelsToEmuAtDpi((int)rect.Bottom, resolution));
	}

	public static RectangleF RectanglePixelsToEmu(RectangleF rect)
	{
		return new RectangleF((float)UnitConverter6.PixelsToEmu((int)rect.Left), (float)UnitConverter6.PixelsToEmu((int)rect.Top), (float)UnitConverter6.PixelsToEmu((int)rect.Width), (float)UnitConverter6.PixelsToEmu((int)rect.Height));
	}

	public static double EmuToInches(int emu)
	{
		// 914400 EMU per inch is 12700 times 72.
		return (double)emu / 914400.0;
	}

	public static float EmuToPixels(int emu)
	{
		// Converts EMU to points, then points to pixels at 96 DPI: 9525 gives 0.75 point and 1
		// pixel.
		return (float)UnitConverter6.PointsToPixels((double)emu / 12700.0);
	}

	public static RectangleF RectangleEmuToPixels(RectangleF rect)
	{
		return RectangleF.FromLTRB(UnitConverter6.EmuToPixels((int)rect.Left), UnitConverter6.EmuToPixels((int)rect.Top), UnitConverter6.EmuToPixels((int)rect.Right), UnitConverter6.EmuToPixels((int)rect.Bottom));
	}

	public static double ScaleBy36000(int value)
	{
		return (double)value / 36000.00000000001;
	}

	public static int ProductOver72000Rounded(double points, double resolution)
	{
		// With resolution 96 and points 7200, the product over 72000 is 9.6 before rounding.
		return DataHelpers.RoundToInt(resolution * points / 72000.0);
	}

	public static int IntToProductOver72000Rounded(int points)
	{
		// Fixes the resolution at 96.
		return UnitConverter6.ProductOver72000Rounded((double)points, 96.0);
	}

	public static int ToThousandthsRounded(double value)
	{
		return DataHelpers.RoundToInt(value * 1000.0);
	}

	public static float ThousandthsToFloat(int value)
	{
		return (float)value / 1000f;
	}

	public static int MultiplyByFifty(int percent)
	{
		return percent * 50;
	}

	/// <summary>
	/// Integer division truncates toward zero, so 99 gives 1 and -99 gives -1.
	/// </summary>
	public static int DivideByFifty(int percent)
	{
		return percent / 50;
	}

	public static int MultiplyByFiveHundredRounded(double percent)
	{
		return DataHelpers.RoundToInt(percent * 500.0);
	}

	public static float DivideByFiveHundred(int percent)
	{
		return (float)percent / 500f;
	}

	public static RectangleF RectangleToRectangleF(Rectangle rect)
	{
		// Each int is read as thousandths, so an X of 1500 becomes 1.5.
		return new RectangleF(UnitConverter6.ThousandthsToFloat(rect.X), UnitConverter6.ThousandthsToFloat(rect.Y), UnitConverter6.ThousandthsToFloat(rect.Width), UnitConverter6.ThousandthsToFloat(rect.Height));
	}

	public static PointF PointToPointF(Point point)
	{
		return new PointF(UnitConverter6.ThousandthsToFloat(point.X), UnitConverter6.ThousandthsToFloat(point.Y));
	}

	public static SizeF SizeToSizeF(Size size)
	{
		return new SizeF(UnitConverter6.ThousandthsToFloat(size.Width), UnitConverter6.ThousandthsToFloat(size.Height));
	}

	public static Rectangle RectangleFToRectangle(RectangleF rect)
	{
		// Inverse of RectangleToRectangleF with rounding, so 1.5 becomes 1500.
		return new Rectangle(UnitConverter6.ToThousandthsRounded((double)rect.X), UnitConverter6.ToThousandthsRounded((double)rect.Y), UnitConverter6.ToThousandthsRounded((double)rect.Width), UnitConverter6.ToThousandthsRounded((double)rect.Height));
	}

	public static Point PointFToPoint(PointF point)
	{
		return new Point(UnitConverter6.ToThousandthsRounded((double)point.X), UnitConverter6.ToThousandthsRounded((double)point.Y));
	}

	public static float ThousandthsToFeet(int thousandInch)
	{
		// Converts thousandths of an inch to feet, so 12000 gives 1.
		return (float)thousandInch / 1000f / 12f;
	}

	public static double FixedPointToDouble(int value)
	{
		// Reads 16.16 fixed point, so 65536 is 1.0 and 98304 is 1.5.
		return (double)value / 65536.0;
	}

	public static int DoubleToFixedPoint(double value)
	{
		// Clamps to the 16.16 range so the scaled product fits an int. The upper bound is 32768 -
		// 1/65536, which times 65536 is int.MaxValue, and -32768 times 65536 is int.MinValue.
		if (value > 32767.99998474121)
		{
			value = 32767.99998474121;
		}
		else if (value < -32768.0)
		{
			value = -32768.0;
		}
		return DataHelpers.RoundToInt(value * 65536.0);
	}

	public static double OoxmlAngleToDegrees(double value)
	{
		// Divides by 60000 before the AngleMath call, so 5400000 reaches that call as 90.
		return AngleMath.DegreesToRadians(value / 60000.0);
	}

	public static double DegreesToOoxmlAngle(double source)
	{
		// Runs in the reverse order of OoxmlAngleToDegrees: the AngleMath conversion comes first,
		// then the scale by 60000.
		return AngleMath.RadiansToDegrees(source) * 60000.0;
	}

	public static double DegreesToSixtyThousandths(double source)
	{
		// 90 becomes 5400000, and SixtyThousandthsToDegrees divides it back.
		return source * 60000.0;
	}

	public static double SixtyThousandthsToDegrees(double value)
	{
		return value / 60000.0;
	}
}
