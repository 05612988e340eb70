/// <summary>
/// Static conversions among points, pixels, twips, EMUs, centimeters and other integer-scaled
/// units. It also has helpers for GDI+ size, point and rectangle types and for 16.16 fixed-point
/// numbers. Points here are 1/72 inch, and pixels default to 96 dpi. Methods returning int either
/// round through BinaryHelpers.RoundToInt or truncate with a cast toward zero, so similar
/// conversions can differ by one.
/// </summary>
internal sealed class UnitConverter2
{
    /// <summary>
    /// The private constructor means the class is used only through its static members.
    /// </summary>
    private UnitConverter2()
    {;}

    public static double PointsToPixels(double value)
    {
        return PointsToPixelsAtDpi(value, 96.0);
    }

    public static double PointsToPixelsAtDpi(double value, double dpi)
    {
        // For example, 12 points at 96 dpi gives 12 / 72 * 96 = 16 pixels.
        return value / 72d * dpi;
    }

    public static int PointsToPixelsRounded(double value)
    {
        return BinaryHelpers.RoundToInt(PointsToPixels(value));
    }

    public static int PointsToPixelsAtDpiRounded(double value, double dpi)
    {
        return BinaryHelpers.RoundToInt(PointsToPixelsAtDpi(value, dpi));
    }

    public static int PointsToPixelsAtDpiMinOne(double value, double dpi)
    {
        // Rounds up and never returns less than 1. For example, 0.1 points at 96 dpi gives 1, and
        // zero or negative input also gives 1.
        return System.Math.Max((int)System.Math.Ceiling(PointsToPixelsAtDpi(value, dpi)), 1);
    }

    public static double MillimetersToPointUnits(double value)
    {
        // Dividing by this factor is the same as multiplying by about 352.78, so an input of 1
        // gives roughly 352.78.
        return value / 0.0028346457984298468d;
    }

    public static int MillimetersToPointUnitsRounded(double value)
    {
        return BinaryHelpers.RoundToInt(MillimetersToPointUnits(value));
    }

    public static double PixelsToPoints(double value)
    {
        return PixelsToPointsAtDpi(value, 96.0);
    }

    public static double PixelsToPointsAtDpi(double value, double dpi)
    {
        return value / dpi * 72d;
    }

    public static int PixelsToTwipsAtDpi(double value, double dpi)
    {
        // Truncates. For example, 100 at 96 dpi gives exactly 1500, but any fractional part of a
        // result is dropped.
        return (int)(value / dpi * 1440d);
    }

    public static int ScaledRatioToInt(double value, double divisor, double multiplier)
    {
        // Multiplies before dividing and then truncates toward zero.
        return (int)(value * multiplier / divisor);
    }

    public static double InchesToPoints(double value)
    {
        return value * 72d;
    }

    public static double CentimetersToPoints(double value)
    {
        return value * 2.834645669291339d;
    }

    public static double PointsToInches(double value)
    {
        return value / 72d;
    }

    /// <summary>
    /// Uses the same factor as CentimetersToPoints, so both give about 28.35 for an input of 10.
    /// </summary>
    public static double CentimetersToPointsExact(double value)
    {
        return value * 2.834645669291339d;
    }

    public static int CentimetersToTwips(double value)
    {
        return (int)(value * 56.69291338582678d);
    }

    public static int MillimetersToPixelsRounded(double value)
    {
        return BinaryHelpers.RoundToInt(value * 96.0 / 25.4);
    }

    public static double CentimetersToPointsRaw(double value)
    {
        // The factor is ten times that of CentimetersToPoints, so an input of 1 gives about 28.35.
        return value * 28.34645669291339d;
    }

    public static double PicasToPoints(double value)
    {
        return value * 12d;
    }

    public static int PercentToPixels(int value)
    {
        // Truncates value * 2.4, so 50 gives 120.
        return (int)(value * 240d / 100d);
    }

    public static double PointsToPicas(double value)
    {
        return value / 12d;
    }

    public static int PointsToHalfPoints(double value)
    {
        return (int)(value * 2d);
    }

    public static double HalfPointsToPoints(int value)
    {
        return value / 2d;
    }

    public static int PointsToEighths(double value)
    {
        return (int)(value * 8d);
    }

    public static double EighthsToPoints(int value)
    {
        return value / 8d;
    }

    /// <summary>
    /// Truncates, so 3 gives 7.
    /// </summary>
    public static int ScaleByTwoPointFive(int value)
    {
        return (int)(value * 2.5d);
    }

    public static int PointsToTwipsRounded(double value)
    {
        return BinaryHelpers.RoundToInt(value * 20d);
    }

    public static double TwipsToPoints(int value)
    {
        return value / 20d;
    }

    public static double TwipsToPointsExact(double value)
    {
        return value / 20d;
    }

    public static double TwipsToCentimeters(int value)
    {
        return value / 56.69291338582678d;
    }

    public static double PixelsToRatio(int value)
    {
        return value / 240d;
    }

    public static int TwipsToPixelsRounded(int value)
    {
        return PointsToPixelsRounded(TwipsToPoints(value));
    }

    public static int InchesToTwips(double value)
    {
        return (int)(value * 1440d);
    }

    public static int EmuToHundredthsMm(int value)
    {
        // Integer division truncates toward zero, so 1270 gives 2 and 1000 gives 1.
        return value / 635;
    }

    public static int HundredthsMmToEmu(int value)
    {
        return (int)(value * 635d);
    }

    public static int PointsToEmu(double value)
    {
        // Uses 12700 per point with rounding, so 1.5 gives 19050.
        return BinaryHelpers.RoundToInt(value * 12700d);
    }

    public static double EmuToPoints(int value)
    {
        return value / 12700d;
    }

    public static double EmuToInches(int value)
    {
        return value / 914400d;
    }

    public static float EmuToPixels(int value)
    {
        // Converts to points first and then to pixels at 96 dpi, so 12700 gives about 1.333.
        return (float)PointsToPixels(value / 12700d);
    }

    public static double EmuToCentimeters(int value)
    {
        // The divisor is 36000 up to floating error, so 360000 gives about 10.
        return value / 36000.00000000001d;
    }

    public static float ScaleFloatByDpi(float value, float dpi)
    {
        // Computes dpi * value / 72000, so a value of 72000 at 96 dpi gives 96.
        return dpi * value / 72000f;
    }

    public static double PixelsToTwipsFromInt(int value)
    {
        return ScaleFloatByDpi(value, 96f);
    }

    public static float RatioToPointsFloat(float value, float dpi)
    {
        // Inverse of ScaleFloatByDpi: value / dpi * 72000, so 96 at 96 dpi gives 72000.
        return value / dpi * 72000f;
    }

    public static float PixelsToPointsFloat(float value)
    {
        return value / 96f * 72000f;
    }

    public static System.Drawing.Size SizeToPointsAtDpi(System.Drawing.Size size, float dpi)
    {
        // Each dimension is truncated after conversion.
        return new System.Drawing.Size((int)RatioToPointsFloat(size.Width, dpi), (int)RatioToPointsFloat(size.Height, dpi));
    }

    public static System.Drawing.Size SizeToPoints(System.Drawing.Size size)
    {
        return new System.Drawing.Size((int)RatioToPointsFloat(size.Width, 96f), (int)RatioToPointsFloat(size.Height, 96f));
    }

    public static int ScaleFloatToThousandths(float value)
    {
        return (int)(value * 1000f);
    }

    public static float ThousandthsToFloat(int value)
    {
        return value / 1000f;
    }

    public static int ScaleFloatByFifty(float value)
    {
        return (int)(value * 50f);
    }

    public static float FiftiethsToFloat(int value)
    {
        return value / 50f;
    }

    public static int ScaleFloatByFiveHundred(float value)
    {
        return (int)(value * 500f);
    }

    public static float FiveHundredthsToFloat(int value)
    {
        return value / 500f;
    }

    public static System.Drawing.RectangleF RectangleToRectangleF(System.Drawing.Rectangle rect)
    {
        // Divides each component by 1000. RectangleFToRectangle multiplies back with truncation,
        // so a round trip can lose parts below one thousandth.
        return new System.Drawing.RectangleF(ThousandthsToFloat(rect.X), ThousandthsToFloat(rect.Y), ThousandthsToFloat(rect.Width), ThousandthsToFloat(rect.Height));
    }

    public static System.Drawing.PointF PointToPointF(System.Drawing.Point point)
    {
        return new System.Drawing.PointF(ThousandthsToFloat(point.X), ThousandthsToFloat(point.Y));
    }

    public static System.Drawing.SizeF SizeToSizeF(System.Drawing.Size size)
    {
        return new System.Drawing.SizeF(ThousandthsToFloat(size.Width), ThousandthsToFloat(size.Height));
    }

    public static System.Drawing.Rectangle RectangleFToRectangle(System.Drawing.RectangleF rect)
    {
        return new System.Drawing.Rectangle(ScaleFloatToThousandths(rect.X), ScaleFloatToThousandths(rect.Y), ScaleFloatToThousandths(rect.Width), ScaleFloatToThousandths(rect.Height));
    }

    public static System.Drawing.Point PointFToPoint(System.Drawing.PointF point)
    {
        return new System.Drawing.Point(ScaleFloatToThousandths(point.X), ScaleFloatToThousandths(point.Y));
    }

    public static float TwelfthsToFloat(int value)
    {
        // Divides by 12000 in two steps, so 12000 gives 1.
        return value / 1000f / 12f;
    }

    public static System.Drawing.Color OpaqueColor(System.Drawing.Color color)
    {
        // Keeps R, G and B and forces alpha to 255.
        return System.Drawing.Color.FromArgb(255, (int)color.R, (int)color.G, (int)color.B);
    }

    public static double FixedToDouble(int value)
    {
        // Reads the value as 16.16 fixed point, so 65536 gives 1.0 and 32768 gives 0.5.
        return value / 65536d;
    }

    public static int DoubleToFixed(double value)
    {
        // Clamps to the range a signed 32-bit 16.16 value can hold before scaling, so the rounded
        // product fits in int. For example, 40000 becomes 32767.99998474121, which scales to
        // 2147483647.
        if (value > 32767.99998474121)
        {
            value = 32767.99998474121d;
        }
        else if (value < -32768d)
        {
            value = -32768d;
        }
        return BinaryHelpers.RoundToInt(value * 65536d);
    }
}
