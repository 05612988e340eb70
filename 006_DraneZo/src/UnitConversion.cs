/*
 * Converts lengths, angles and fixed-point values between units using plain arithmetic, with
 * UtilityHelpers.RoundToInt for integer results. The constants link the units: 72 points per inch,
 * 96 pixels per inch unless a resolution is passed, 20 twips per point, 12700 EMU per point
 * (914400 per inch) and 65536 per unit in fixed-point values. Many methods are built from others,
 * and the rectangle helpers apply a scalar conversion to each edge or size. The class holds no
 * state, so the methods can be called in any order.
 */
using System;
using System.Drawing;

internal static class UnitConversion
{
    public static double PointsToPixels(double value)
    {
        // At the fixed 96, 12 points become 12 / 72 * 96 = 16 pixels.
        return PointsToPixelsAtDpi(value, 96);
    }

    public static double PointsToPixelsAtDpi(double value, double resolution)
    {
        return value / 72 * resolution;
    }

    public static int PointsToRoundedPixels(double value)
    {
        return UtilityHelpers.RoundToInt(PointsToPixels(value));
    }

    public static int PointsToRoundedPixelsAtDpi(double value, double resolution)
    {
        return UtilityHelpers.RoundToInt(PointsToPixelsAtDpi(value, resolution));
    }

    public static int PointsToPixelsCeilingAtLeastOne(double value, double resolution)
    {
        // The result is at least one pixel: 0 points gives ceiling 0, raised to 1, and 0.1 point
        // at 96 gives about 0.13, which rounds up to 1.
        return Math.Max((int)Math.Ceiling(PointsToPixelsAtDpi(value, resolution)), 1);
    }

    public static Size ScaleSizeToPixels(SizeF size, float scaleX, double resolution)
    {
        // The one scaleX multiplies both width and height before each is rounded separately; a
        // resolution of zero or less is rejected.
        if (scaleX <= 0)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580494794));
        if (resolution <= 0)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580494815));

        return new Size(PointsToRoundedPixelsAtDpi(size.Width * scaleX, resolution), PointsToRoundedPixelsAtDpi(size.Height * scaleX, resolution));
    }

    public static double PointsToHundredthsOfMillimeter(double pixels)
    {
        // Dividing by 0.0028346457984298468 turns 1 into about 352.78.
        // HundredthsOfMillimeterToPoints multiplies by the same constant and undoes it.
        return pixels / 0.0028346457984298468;
    }

    public static int PointsToRoundedHundredthsOfMillimeter(double pixels)
    {
        return UtilityHelpers.RoundToInt(PointsToHundredthsOfMillimeter(pixels));
    }

    public static double HundredthsOfMillimeterToPoints(double points)
    {
        return points * 0.0028346457984298468;
    }

    public static double PixelsToPoints(double pixels)
    {
        return PixelsToPointsAtDpi(pixels, 96.0);
    }

    public static RectangleF PixelsToPointsRectangle(RectangleF rectangle)
    {
        // The edges are converted and not the size, so width and height scale with them: a
        // 96-pixel-wide rectangle becomes 72 points wide.
        return RectangleF.FromLTRB(
            (float)PixelsToPoints(rectangle.Left),
            (float)PixelsToPoints(rectangle.Top),
            (float)PixelsToPoints(rectangle.Right),
            (float)PixelsToPoints(rectangle.Bottom));
    }

    public static double PixelsToPointsAtDpi(double pixels, double resolution)
    {
        return pixels / resolution * 72;
    }

    public static int InchesToRoundedTwipsAtDpi(double pixels, double resolution)
    {
        // At 96 dpi, 96 pixels give one inch, which is 1440.
        return UtilityHelpers.RoundToInt(pixels / resolution * 1440); // 1440 twips in an inch.
    }

    public static int RoundedScaledRatio(double x, double resolution, double scale)
    {
        return UtilityHelpers.RoundToInt(x * scale / resolution);
    }

    public static double InchesToPoints(double inches)
    {
        return inches * 72;
    }

    public static double PointsToInches(double points)
    {
        return points / 72;
    }

    public static double MillimetersToPoints(double mm)
    {
        // 2.834645669291339 is 72 / 25.4, so 25.4 mm gives 72 points.
        return mm * 2.834645669291339;
    }

    public static double PointsToMillimeters(double points)
    {
        return points / 2.834645669291339;
    }

    public static int MillimetersToTwips(double mm)
    {
        // 56.69291338582678 is 1440 / 25.4, so 10 mm gives about 566.9, rounded to 567.
        return UtilityHelpers.RoundToInt(mm * 56.69291338582678);
    }
    /// <summary>
    /// Converts a measurement in millimeters to rounded pixels (at 96 dpi).
    /// </summary>
    public static int MillimetersToRoundedPixels(double mm)
    {
        return UtilityHelpers.RoundToInt(MillimetersToPixels(mm));
    }

    /// <summary>
    /// Converts a measurement in millimeters to pixels (at 96 dpi).
    /// </summary>
    public static double MillimetersToPixels(double mm)
    {
        // 25.4 mm gives 96 pixels.
        return mm * 96 / 25.4;
    }

    /// <summary>
    /// Converts a measurement in inches to pixels (at 96 dpi).
    /// </summary>
    public static double InchesToPixels(double inches)
    {
        return inches * 96;
    }

    public static double CentimetersToPoints(double cm)
    {
        return cm * 28.34645669291339;
    }

    public static double PointsToCentimeters(double points)
    {
        return points / 28.34645669291339;
    }

    /// <summary>
    /// Converts a measurement in picas to points.
    /// </summary>
    public static double PicasToPoints(double picas)
    {
        return picas * 12;
    }

    public static int ToPercentScaleRounded(int value)
    {
        // 100 gives 240. FromPercentScale divides by 240, so it turns 240 back into 1.0, not 100.
        return UtilityHelpers.RoundToInt(value * 240.0 / 100.0);
    }

    public static double PointsToPicas(double points)
    {
        return points / 12;
    }

    public static int ScaleByTwoRounded(double points)
    {
        return UtilityHelpers.RoundToInt(points * 2.0);
    }

    public static double HalfOfInt(int halfpoints)
    {
        return halfpoints / 2.0;
    }

    public static int PointsToRoundedEighths(double points)
    {
        return UtilityHelpers.RoundToInt(points * 8.0);
    }

    public static double EighthPointsToPoints(int eighths)
    {
        return eighths / 8.0;
    }

    public static int ScaleByTwoAndHalfRounded(int points)
    {
        // Multiplies by 2.5 before rounding, so 4 gives 10.
        return UtilityHelpers.RoundToInt(points * 2.5);
    }

    public static int PointsToRoundedTwips(double points)
    {
        return UtilityHelpers.RoundToInt(points * 20.0);
    }

    public static double TwipsToPoints(int twips)
    {
        return twips / 20.0;
    }

    public static double TwipsToPoints(double twips)
    {
        return twips / 20.0;
    }

    /// <summary>
    /// Converts a measurement in twips to millimeters.
    /// </summary>
    public static double TwipsToMillimeters(int twips)
    {
        return twips / 56.69291338582678;
    }

    public static double FromPercentScale(int value)
    {
        return value / 240.0;
    }

    /// <summary>
    /// Converts a measurement in twips to rounded pixels (at 96 dpi).
    /// </summary>
    public static int TwipsToRoundedPixels(int twips)
    {
        // Goes through points: 1440 twips give 72 points, which give 96 pixels.
        return PointsToRoundedPixels(TwipsToPoints(twips));
    }

    /// <summary>
    /// Converts a measurement in inches to twips.
    /// </summary>
    public static int InchesToRoundedTwips(double inches)
    {
        return UtilityHelpers.RoundToInt(inches * 1440);
    }

    public static int EmuToRoundedTwips(int millimeters)
    {
        // 635 is 12700 / 20, so 12700 gives 20.
        return UtilityHelpers.RoundToInt(millimeters / 635.0);
    }

    public static int TwipsToRoundedEmu(int points)
    {
        return UtilityHelpers.RoundToInt(points * 635.0);
    }

    public static int PointsToRoundedEmu(double cm)
    {
        return UtilityHelpers.RoundToInt(cm * 12700.0);
    }

    public static RectangleF PointsToEmuRectangle(RectangleF rectangle)
    {
        // Each edge is rounded to a whole number before the cast to float, so fractions of a unit
        // are lost.
        return RectangleF.FromLTRB(
            (float)PointsToRoundedEmu(rectangle.Left),
            (float)PointsToRoundedEmu(rectangle.Top),
            (float)PointsToRoundedEmu(rectangle.Right),
            (float)PointsToRoundedEmu(rectangle.Bottom));
    }

    public static double EmuToPoints(int units)
    {
        return units / 12700.0;
    }

    public static double EmuToPoints(double units)
    {
        return units / 12700.0;
    }

    public static RectangleF EmuToPointsRectangle(RectangleF rectangle)
    {
        // Uses width and height instead of the right and bottom edges; because the scaling is
        // linear, both give the same rectangle.
        return new RectangleF(
            (float)EmuToPoints(rectangle.Left),
            (float)EmuToPoints(rectangle.Top),
            (float)EmuToPoints(rectangle.Width),
            (float)EmuToPoints(rectangle.Height));
    }

    public static double PixelsToEmu(int points)
    {
        // 96 pixels give 72 points, which give 914400. The value is rounded to an int even though
        // the return type is double.
        return PointsToRoundedEmu(PixelsToPoints(points));
    }

    public static double PixelsToEmuAtDpi(int points, double resolution)
    {
        return PointsToRoundedEmu(PixelsToPointsAtDpi(points, resolution));
    }

    public static RectangleF PixelsToEmuRectangleAtDpi(RectangleF rectangle, double resolution)
    {
        // Each edge is truncated by the int cast before conversion, so 10.7 is treated as 10, and
        // the width can differ from the truncated original width.
        return RectangleF.FromLTRB(
            (float)PixelsToEmuAtDpi((int)rectangle.Left, resolution),
            (float)PixelsToEmuAtDpi((int)rectangle.Top, resolution),
            (float)PixelsToEmuAtDpi((int)rectangle.Right, resolution),
            (float)PixelsToEmuAtDpi((int)rectangle.Bottom, resolution));
    }

    public static RectangleF PixelsToEmuRectangle(RectangleF rectangle)
    {
        return new RectangleF(
            (float)PixelsToEmu((int)rectangle.Left),
            (float)PixelsToEmu((int)rectangle.Top),
            (float)PixelsToEmu((int)rectangle.Width),
            (float)PixelsToEmu((int)rectangle.Height));
    }

    public static double EmuToInches(int emu)
    {
        return emu / (double)914400;
    }

    public static float EmuToPixels(int units)
    {
        // One pixel at 96 dpi is 9525 units, so 9525 gives 0.75 points, which give 1 pixel.
        return (float)PointsToPixels(units / 12700.0);
    }

    public static RectangleF EmuToPixelsRectangle(RectangleF rectangle)
    {
        return RectangleF.FromLTRB(
            EmuToPixels((int)rectangle.Left),
            EmuToPixels((int)rectangle.Top),
            EmuToPixels((int)rectangle.Right),
            EmuToPixels((int)rectangle.Bottom));
    }

    public static double RotationUnitsToDegrees(int emu)
    {
        // Divides by just over 36000, so 5400000 gives about 150.
        return emu / 36000.00000000001;
    }

    public static int ScaledThousandthsRounded(double points, double resolution)
    {
        // With IntPixelsToRoundedThousandths at 96, 750000 gives 96 * 750000 / 72000 = 1000.
        return UtilityHelpers.RoundToInt(resolution * points / 72000.0);
    }

    public static int IntPixelsToRoundedThousandths(int points)
    {
        return ScaledThousandthsRounded(points, 96);
    }

    public static int ToRoundedThousandths(double kelvin)
    {
        return UtilityHelpers.RoundToInt(kelvin * 1000.0);
    }

    public static float ThousandthsToFloat(int kelvin)
    {
        return kelvin / 1000.0f;
    }

    public static int ToFiftieths(int numeratorParam)
    {
        return numeratorParam * 50;
    }

    public static int FromFiftieths(int percent)
    {
        // Integer division truncates toward zero, so 149 gives 2 and -149 gives -2.
        return percent / 50;
    }

    public static int ToRoundedFiveHundredths(double percent)
    {
        return UtilityHelpers.RoundToInt(percent * 500);
    }

    public static float FromFiveHundredths(int thousandthsOfAPercent)
    {
        return thousandthsOfAPercent / 500.0f;
    }

    public static RectangleF RectangleToRectangleF(Rectangle rectangle)
    {
        // Each component is divided by 1000, so a rectangle at X 1500 becomes 1.5.
        // RectangleFToRectangle reverses this, with rounding.
        return new RectangleF(ThousandthsToFloat(rectangle.X), ThousandthsToFloat(rectangle.Y), ThousandthsToFloat(rectangle.Width), ThousandthsToFloat(rectangle.Height));
    }

    public static PointF PointToPointF(Point point)
    {
        return new PointF(ThousandthsToFloat(point.X), ThousandthsToFloat(point.Y));
    }

    public static SizeF SizeToSizeF(Size size)
    {
        return new SizeF(ThousandthsToFloat(size.Width), ThousandthsToFloat(size.Height));
    }

    public static Rectangle RectangleFToRectangle(RectangleF rectangle)
    {
        return new Rectangle(
            ToRoundedThousandths(rectangle.X),
            ToRoundedThousandths(rectangle.Y),
            ToRoundedThousandths(rectangle.Width),
            ToRoundedThousandths(rectangle.Height));
    }

    public static Point PointFToPoint(PointF point)
    {
        return new Point(ToRoundedThousandths(point.X), ToRoundedThousandths(point.Y));
    }

    public static float ThousandthsToFeet(int thousandths)
    {
        // 12000 gives 12 and then 1.
        return thousandths / 1000f / 12f;
    }

    public static ColorValue9 NormalizeEmptyValue(ColorValue9 color)
    {
        // An empty color is returned unchanged; any other color is rebuilt from only its red,
        // green and blue components.
        if (color.IsEmpty())
            return color;

        return new ColorValue9(color.GetRed(), color.GetGreen(), color.GetBlue());
    }

    public static double FixedToDouble(int fractional)
    {
        // Reads 16.16 fixed point: 65536 gives 1.0 and 98304 gives 1.5.
        return fractional / (double)65536;
    }

    public static int DoubleToFixed(double number)
    {
        // Check for over/under flow
        if (number > 32767.99998474121)
            number = 32767.99998474121;
        else if (number < -32768.0)
            number = -32768.0;
        // The clamp bounds times 65536 are exactly -2147483648 and 2147483647, so the product
        // stays within int range before rounding.
        return UtilityHelpers.RoundToInt(number * 65536);
    }

    public static double AngleUnitsToDegrees(double angle)
    {
        // 5400000 is divided to 90 and then passed to AngleConverter.ToRadians, so the result is
        // whatever that conversion returns.
        return AngleConverter.ToRadians(angle / 60000.0);
    }

    public static double DegreesToAngleUnits(double angle)
    {
        // The input goes through AngleConverter.ToDegrees before scaling, which mirrors
        // AngleUnitsToDegrees.
        return AngleConverter.ToDegrees(angle) * 60000;
    }

    public static double ScaleToAngleUnits(double degParam)
    {
        // 90 gives 5400000, and ScaleFromAngleUnits divides it back to 90.
        return degParam * 60000;
    }

    public static double ScaleFromAngleUnits(double arc)
    {
        return arc / 60000.0;
    }
}
