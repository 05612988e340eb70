/*
 * Static conversions between the length, angle and colour units used in rendering and export:
 * points, pixels, inches, twips, EMUs, centimetre-based factors, 16.16 fixed point and
 * thousandths. Pixel conversions without a dpi argument use ImageFormatDetector.GetScreenDpi(), so
 * their results depend on the machine. Integer results go through
 * DataConversionHelper.RoundToInt32, and the rectangle, point and size helpers apply the scalar
 * conversions to each coordinate.
 */
using System;
using System.Linq;

sealed class UnitConverter2 {
	/// <summary>
	/// The private constructor means the class is used only through its static members.
	/// </summary>
	private UnitConverter2()
	{
	}

	public static double PointsToPixels(double points)
	{
		return PointsToPixelsAtDpi(points, (double)ImageFormatDetector.GetScreenDpi());
	}

	public static double PointsToPixelsAtDpi(double points, double dpi)
	{
		// Uses 72 points per inch: 36 points at 96 dpi give 48 pixels.
		return (points / 72.0) * dpi;
	}

	public static int PointsToPixelsCeiling(double points)
	{
		return (int)Math.Ceiling(PointsToPixels(points));
	}

	public static int PointsToPixelsRounded(double points, double dpi)
	{
		return DataConversionHelper.RoundToInt32(PointsToPixelsAtDpi(points, dpi));
	}

	public static int PointsToPixelsAtLeastOne(double points, double dpi)
	{
		// Rounds up and never returns less than 1: 0.1 points at 96 dpi is 0.133 pixels, giving 1,
		// and 0 also gives 1.
		return Math.Max((int)Math.Ceiling(PointsToPixelsAtDpi(points, dpi)), 1);
	}

	public static System.Drawing.Size ScaleSizeToPixels(System.Drawing.SizeF size, float zoom, double dpi)
	{
		// Zoom and dpi must be positive, or the method throws. For example, 72 by 36 points at
		// zoom 2 and 96 dpi gives 144 * 96 / 72 = 192 by 96 pixels.
		if((float)zoom <= 0.0f) {
			throw new ArgumentOutOfRangeException("zoom");
		}
		if((double)dpi <= 0.0) {
			throw new ArgumentOutOfRangeException("dpi");
		}
		System.Drawing.SizeF argParam = size;
		float argMultiplier = zoom;
		double inDpi = (double)dpi;
		return new System.Drawing.Size(UnitConverter2.PointsToPixelsRounded((double)(argParam.Width * argMultiplier), inDpi), UnitConverter2.PointsToPixelsRounded((double)(argParam.Height * argMultiplier), inDpi));
	}

	public static double PointsFromHundredthsMm(double value)
	{
		// Divides by 0.0028346...; an input of 1 gives about 352.78.
		return value / 0.002834645882776876;
	}

	public static int HundredthsMmToPointsRounded(double value)
	{
		return DataConversionHelper.RoundToInt32(PointsFromHundredthsMm(value));
	}

	public static double PixelsToPoints(double pixels)
	{
		return PixelsToPointsAtDpi(pixels, (double)ImageFormatDetector.GetScreenDpi());
	}

	public static double PixelsToPointsAtDpi(double pixels, double dpi)
	{
		// Inverse of PointsToPixelsAtDpi: 48 pixels at 96 dpi give 36 points.
		return (pixels / (double)dpi) * 72.0;
	}

	public static int PointsToTwipsAtDpi(double pixels, double dpi)
	{
		// Divides the input by dpi and scales by 1440: 96 at 96 dpi gives 1440.
		return DataConversionHelper.RoundToInt32((pixels / (double)dpi) * 1440.0);
	}

	public static int ScaleToPixelsRatio(double value, double fromDpi, double toDpi)
	{
		return DataConversionHelper.RoundToInt32(value * toDpi / fromDpi);
	}

	public static double InchesToPoints(double inches)
	{
		return inches * 72.0;
	}

	public static double PixelsToPointsScaled(double value, double dpi)
	{
		// Scales by the ratio of dpi to screen dpi, then by 72: a value of 1 at 192 dpi on a 96
		// dpi screen gives 144.
		return ((double)dpi / ImageFormatDetector.GetScreenDpi()) * 72.0 * value;
	}

	public static double PointsRoundTripAtDpi(double value, double dpi)
	{
		double param = UnitConverter2.PixelsToPointsScaled(value, dpi);
		// The combined result is value * dpi * dpi / screen dpi; with the numbers above, 144 at
		// 192 dpi gives 384.
		return UnitConverter2.PointsToPixelsAtDpi(param, dpi);
	}

	public static double PointsToInches(double points)
	{
		return points / 72.0;
	}

	public static double PixelsToInchesAtDpi(double points, double dpi)
	{
		// Divides by 72, multiplies by the screen dpi and divides by dpi: 72 at dpi 192 on a 96
		// dpi screen gives 0.5.
		return points / 72.0 * ImageFormatDetector.GetScreenDpi() / dpi;
	}

	public static double CentimetresToPoints(double value)
	{
		// Multiplies by 2.8346...; 10 gives about 28.35.
		return value * 2.834645669291339;
	}

	public static int CentimetresToTwips(double value)
	{
		// 1 gives 56.69, rounded to 57; TwipsToCentimetres divides by the same factor.
		return DataConversionHelper.RoundToInt32(value * 56.69291338582678);
	}

	public static int CentimetresToPixelsAtDpi(double value)
	{
		// Scales by screen dpi over 25.4: 254 at 96 dpi gives 960.
		return DataConversionHelper.RoundToInt32(value * (double)ImageFormatDetector.GetScreenDpi() / 25.4);
	}

	public static double CentimetresFromPoints(double value)
	{
		// Multiplies by 28.346...; 1 gives about 28.35.
		return value * 28.34645669291339;
	}

	public static double FeetToInches(double feet)
	{
		return feet * 12.0;
	}

	public static int PercentTo240ths(int percent)
	{
		// 50 percent gives 120; Per240ToUnits divides by 240 in the other direction.
		return DataConversionHelper.RoundToInt32((double)percent * 240.0 / 100.0);
	}

	public static double InchesToFeet(double inches)
	{
		return inches / 12.0;
	}

	public static int PointsToHalfPoints(double points)
	{
		return DataConversionHelper.RoundToInt32(points * 2.0);
	}

	public static double HalfPointsToPoints(int halfPoints)
	{
		return (double)halfPoints / 2.0;
	}

	public static int PointsToEighths(double points)
	{
		return DataConversionHelper.RoundToInt32(points * 8.0);
	}

	public static double EighthsToPoints(int eighths)
	{
		return (double)eighths / 8.0;
	}

	public static int ScaledPointsInt(int value)
	{
		// Multiplies by 2.5 and rounds: 4 gives 10.
		return DataConversionHelper.RoundToInt32((double)value * 2.5);
	}

	public static int PointsToTwentieths(double points)
	{
		return DataConversionHelper.RoundToInt32(points * 20.0);
	}

	public static double TwentiethsToPoints(int twentieths)
	{
		return (double)twentieths / 20.0;
	}

	public static double TwentiethsToPointsFloat(double twentieths)
	{
		return twentieths / 20.0;
	}

	public static double TwipsToCentimetres(int twips)
	{
		return (double)twips / 56.69291338582678;
	}

	public static double Per240ToUnits(int value)
	{
		return (double)value / 240.0;
	}

	public static int TwentiethsToPixels(int twentieths)
	{
		// Rounds up after conversion: 20 twentieths is 1 point, which on a 96 dpi screen is 1.33
		// pixels, giving 2.
		return PointsToPixelsCeiling(TwentiethsToPoints(twentieths));
	}

	public static int InchesToTwips(double inches)
	{
		return DataConversionHelper.RoundToInt32(inches * 1440.0);
	}

	public static int EmusToTwips(int emus)
	{
		// Uses 635 EMUs per twip: 12700 EMUs give 20 twips.
		return DataConversionHelper.RoundToInt32(emus / 635.0);
	}

	public static int TwipsToEmus(int twips)
	{
		return DataConversionHelper.RoundToInt32(twips * 635.0);
	}

	public static int PointsToEmus(double points)
	{
		// Uses 12700 EMUs per point: 1.5 points give 19050.
		return DataConversionHelper.RoundToInt32(points * 12700.0);
	}

	public static System.Drawing.RectangleF RectanglePointsToEmus(System.Drawing.RectangleF rect)
	{
		System.Drawing.RectangleF argParam = rect;
		// Converts each edge separately and rebuilds from left, top, right and bottom, so width
		// and height scale too.
		return System.Drawing.RectangleF.FromLTRB((float)UnitConverter2.PointsToEmus((double)argParam.Left), (float)UnitConverter2.PointsToEmus((double)argParam.Top), (float)UnitConverter2.PointsToEmus((double)argParam.Right), (float)UnitConverter2.PointsToEmus((double)argParam.Bottom));
	}

	public static double EmusToPoints(int emus)
	{
		return (double)emus / 12700.0;
	}

	public static double EmusToPointsDouble(double emus)
	{
		return emus / 12700.0;
	}

	public static System.Drawing.RectangleF RectangleEmusToPoints(System.Drawing.RectangleF rect)
	{
		System.Drawing.RectangleF argParam = rect;
		// Uses the location-and-size constructor, converting width and height directly.
		return new System.Drawing.RectangleF((float)UnitConverter2.EmusToPointsDouble((double)argParam.Left), (float)UnitConverter2.EmusToPointsDouble((double)argParam.Top), (float)UnitConverter2.EmusToPointsDouble((double)argParam.Width), (float)UnitConverter2.EmusToPointsDouble((double)argParam.Height));
	}

	public static double PixelsToEmus(int pixels)
	{
		// Uses the screen dpi: 96 pixels on a 96 dpi screen are 72 points, or 914400 EMUs.
		return UnitConverter2.PointsToEmus(UnitConverter2.PixelsToPoints((double)pixels));
	}

	public static double PixelsToEmusAtDpi(int pixels, double dpi)
	{
		return UnitConverter2.PointsToEmus(UnitConverter2.PixelsToPointsAtDpi((double)pixels, dpi));
	}

	public static System.Drawing.RectangleF RectangleToEmusAtDpi(System.Drawing.RectangleF rect, double dpi)
	{
		System.Drawing.RectangleF argParam = rect;
		double argMultipler = dpi;
		// Each edge is cast to int before conversion, so fractional pixel coordinates are
		// truncated: 10.7 is treated as 10.
		return System.Drawing.RectangleF.FromLTRB((float)UnitConverter2.PixelsToEmusAtDpi((int)argParam.Left, argMultipler), (float)UnitConverter2.PixelsToEmusAtDpi((int)argParam.Top, argMultipler), (float)UnitConverter2.PixelsToEmusAtDpi((int)argParam.Right, argMultipler), (float)UnitConverter2.PixelsToEmusAtDpi((int)argParam.Bottom, argMultipler));
	}

	public static System.Drawing.RectangleF RectangleToEmus(System.Drawing.RectangleF rect)
	{
		System.Drawing.RectangleF argParam = rect;
		return new System.Drawing.RectangleF((float)UnitConverter2.PixelsToEmus((int)argParam.Left), (float)UnitConverter2.PixelsToEmus((int)argParam.Top), (float)UnitConverter2.PixelsToEmus((int)argParam.Width), (float)UnitConverter2.PixelsToEmus((int)argParam.Height));
	}

	public static double EmusToInches(int emus)
	{
		// Uses 914400 EMUs per inch.
		return (double)emus / 914400.0;
	}

	public static float EmusToPointsFloat(int emus)
	{
		// Divides by 12700 and then passes the result through PointsToPixels at the screen dpi, so
		// 12700 EMUs on a 96 dpi screen give 1.333.
		return (float)UnitConverter2.PointsToPixels((double)emus / 12700.0);
	}

	public static System.Drawing.RectangleF RectangleEmusToPointsFloat(System.Drawing.RectangleF rect)
	{
		System.Drawing.RectangleF argParam = rect;
		return System.Drawing.RectangleF.FromLTRB(UnitConverter2.EmusToPointsFloat((int)argParam.Left), UnitConverter2.EmusToPointsFloat((int)argParam.Top), UnitConverter2.EmusToPointsFloat((int)argParam.Right), UnitConverter2.EmusToPointsFloat((int)argParam.Bottom));
	}

	public static double Per36000ToDegrees(int value)
	{
		// 72000 gives about 2.
		return (double)value / 36000.00000000001;
	}

	public static int ScaledTo72000(double value, double dpi)
	{
		// Multiplies by dpi and divides by 72000: PixelsAt96Dpi(750) gives 750 * 96 / 72000 = 1.
		return DataConversionHelper.RoundToInt32(dpi * value / 72000.0);
	}

	public static int PixelsAt96Dpi(int value)
	{
		return UnitConverter2.ScaledTo72000((double)value, 96.0);
	}

	public static int PixelsToThousandths(double value)
	{
		return DataConversionHelper.RoundToInt32(value * 1000.0);
	}

	public static float ThousandthsToFloat(int value)
	{
		// The float helpers divide by 1000, and PixelsToThousandths multiplies by 1000 and rounds,
		// so 1.2344 is stored as 1234 and reads back as 1.234.
		return (float)value / 1000.0f;
	}

	public static int PercentToFiftieths(int percent)
	{
		return percent * 50;
	}

	public static int FiftiethsToPercent(int value)
	{
		// Integer division truncates toward zero: 149 gives 2, and -149 gives -2.
		return value / 50;
	}

	public static int PercentToFiveHundredths(double percent)
	{
		// 0.5 gives 250; FiveHundredthsToFloat divides by 500 to go back.
		return DataConversionHelper.RoundToInt32(percent * 500.0);
	}

	public static float FiveHundredthsToFloat(int value)
	{
		return (float)value / 500.0f;
	}

	public static System.Drawing.RectangleF RectangleToRectangleF(System.Drawing.Rectangle rect)
	{
		System.Drawing.Rectangle argParam = rect;
		// Each coordinate is divided by 1000; RectangleFToRectangle does the reverse, multiplying
		// by 1000 with rounding.
		return new System.Drawing.RectangleF(UnitConverter2.ThousandthsToFloat(argParam.X), UnitConverter2.ThousandthsToFloat(argParam.Y), UnitConverter2.ThousandthsToFloat(argParam.Width), UnitConverter2.ThousandthsToFloat(argParam.Height));
	}

	public static System.Drawing.PointF PointToPointF(System.Drawing.Point point)
	{
		System.Drawing.Point argParam = point;
		return new System.Drawing.PointF((float)UnitConverter2.ThousandthsToFloat(argParam.X), (float)UnitConverter2.ThousandthsToFloat(argParam.Y));
	}

	public static System.Drawing.SizeF SizeToSizeF(System.Drawing.Size size)
	{
		System.Drawing.Size argParam = size;
		return new System.Drawing.SizeF((float)UnitConverter2.ThousandthsToFloat(argParam.Width), (float)UnitConverter2.ThousandthsToFloat(argParam.Height));
	}

	public static System.Drawing.Rectangle RectangleFToRectangle(System.Drawing.RectangleF rect)
	{
		System.Drawing.RectangleF argParam = rect;
		return new System.Drawing.Rectangle(UnitConverter2.PixelsToThousandths((double)argParam.X), UnitConverter2.PixelsToThousandths((double)argParam.Y), UnitConverter2.PixelsToThousandths((double)argParam.Width), UnitConverter2.PixelsToThousandths((double)argParam.Height));
	}

	public static System.Drawing.Point PointFToPoint(System.Drawing.PointF point)
	{
		System.Drawing.PointF argParam = point;
		return new System.Drawing.Point(UnitConverter2.PixelsToThousandths((double)argParam.X), UnitConverter2.PixelsToThousandths((double)argParam.Y));
	}


	public static float TwelfthsFromInt(int value)
	{
		// Divides by 1000, then by 12: 12000 gives 1.
		return (((float)value / 1000f) / 12f);
	}

	public static ArgbColor NormalizeBounds(ArgbColor color)
	{
		// A non-empty colour is rebuilt from its Red2, Green2 and Blue2 values through the
		// three-argument constructor; an empty one is returned as is.
		if(!(color.IsEmpty()))
		{
			return new ArgbColor(color.Red2(), color.Green2(), color.Blue2());
		}
		else
		{
			return color;
		}

	}

	public static double FixedPointToDouble(int value)
	{
		// In 16.16 fixed point, 65536 is 1.0 and 98304 is 1.5.
		return value / 65536.0;
	}

	public static int DoubleToFixedPoint(double value)
	{
		// Clamps to what Int32 can hold after scaling: the upper bound is 32768 - 1/65536, which
		// scales to 2147483647, and -32768 scales to -2147483648.
		if(value > 32767.99998474121)
		{
			value = 32767.99998474121;
		}
		else if(value < -32768.0)
		{
			value = -32768.0;
		}
		return DataConversionHelper.RoundToInt32(value * 65536.0);
	}

	public static double AngleUnitsToNormalizedDegrees(double value)
	{
		// Uses 60000 units per degree, then passes the degree value to UnitConverter3.ToRadians;
		// 5400000 units are passed on as 90.
		return UnitConverter3.ToRadians((double)value / 60000.0);
	}

	public static double NormalizedDegreesToAngleUnits(double value)
	{
		// Works in the reverse order: UnitConverter3.ToDegrees first, then 60000 units per degree.
		return UnitConverter3.ToDegrees((double)value) * 60000.0;
	}

	public static double DegreesToAngleUnits(double degrees)
	{
		// Uses 60000 units per degree: 90 gives 5400000.
		return (double)degrees * 60000.0;
	}

	public static double AngleUnitsToDegrees(double value)
	{
		return (double)value / 60000.0;
	}
}
