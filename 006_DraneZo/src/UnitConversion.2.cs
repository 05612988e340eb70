/*
 * Provides static, stateless conversions between points, pixels, twips, EMU, millimeters,
 * centimeters, inches, picas, 16.16 fixed point, thousandths-scaled integers and angle units. Many
 * conversions pass through points. Pixel conversions without a dpi argument assume 96 dpi. Integer
 * results come from passing a double through NumberConverter.ctxw. No state is shared, so calls
 * can come in any order.
 */
using System;
using System.Drawing;

internal static class UnitConversion
{
  public static double PointsToPixels(double points)
  {
    // There are 72 points per inch, so at 96 dpi 12 points is 16 pixels.
    return UnitConversion.PointsToPixelsAtDpi(points, 96.0);
  }

  public static double PointsToPixelsAtDpi(double points, double dpi) => points / 72.0 * dpi;

  public static int PointsToRoundedPixels(double points) => NumberConverter.ctxw(UnitConversion.PointsToPixels(points));

  public static int PointsToRoundedPixelsAtDpi(double points, double dpi) => NumberConverter.ctxw(UnitConversion.PointsToPixelsAtDpi(points, dpi));

  /// <summary>
  /// Rounds up and never returns less than 1, even for zero or negative points. At 96 dpi, 0.5 pt
  /// is 0.67 and gives 1, and 10 pt is 13.33 and gives 14.
  /// </summary>
  public static int PointsToMinPixel(double points, double dpi)
  {
    return Math.Max((int) Math.Ceiling(UnitConversion.PointsToPixelsAtDpi(points, dpi)), 1);
  }

  /// <summary>
  /// A scale or dpi that is not positive throws ArgumentOutOfRangeException. Each side is scaled in
  /// float before conversion, so 72 by 36 pt at scale 1 and 96 dpi gives 96.0 and 48.0 before ctxw.
  /// </summary>
  public static Size ScaledSizeToPixels(SizeF size, float scale, double dpi)
  {
    if ((double) scale <= 0.0)
      throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844999476));
    if (dpi <= 0.0)
      throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844999471));
    return new Size(UnitConversion.PointsToRoundedPixelsAtDpi((double) (size.Width * scale), dpi), UnitConversion.PointsToRoundedPixelsAtDpi((double) (size.Height * scale), dpi));
  }

  public static double HundredthMmScale(double value) => value / 0.0028346457984298468;

  public static int RoundedHundredthMm(double value) => NumberConverter.ctxw(UnitConversion.HundredthMmScale(value));

  public static double PixelsToPoints(double pixels) => UnitConversion.PixelsToPointsAtDpi(pixels, 96.0);

  public static RectangleF PixelsToPointsRect(RectangleF rect)
  {
    return RectangleF.FromLTRB((float) UnitConversion.PixelsToPoints((double) rect.Left), (float) UnitConversion.PixelsToPoints((double) rect.Top), (float) UnitConversion.PixelsToPoints((double) rect.Right), (float) UnitConversion.PixelsToPoints((double) rect.Bottom));
  }

  public static double PixelsToPointsAtDpi(double pixels, double dpi) => pixels / dpi * 72.0;

  /// <summary>
  /// There are 1440 units per inch here, so 96 pixels at 96 dpi gives 1440.0 before ctxw.
  /// </summary>
  public static int PixelsToTwipsAtDpi(double pixels, double dpi) => NumberConverter.ctxw(pixels / dpi * 1440.0);

  /// <summary>
  /// Multiplies before dividing, so value 3, multiplier 4 and divisor 6 gives 2.0.
  /// </summary>
  public static int ScaleRounded(double value, double divisor, double multiplier)
  {
    return NumberConverter.ctxw(value * multiplier / divisor);
  }

  public static double InchesToPoints(double inches) => inches * 72.0;

  public static double PointsToInches(double points) => points / 72.0;

  /// <summary>
  /// Uses 72 / 25.4 points per millimeter, so 25.4 mm is 72 points.
  /// </summary>
  public static double MillimetersToPoints(double millimeters) => millimeters * 2.834645669291339;

  public static double PointsToMillimeters(double points) => points / 2.834645669291339;

  /// <summary>
  /// Uses 1440 / 25.4 per millimeter, so 25.4 mm gives 1440.0 before ctxw.
  /// </summary>
  public static int MillimetersToTwips(double millimeters) => NumberConverter.ctxw(millimeters * 56.69291338582678);

  public static int RoundedMillimetersToPixels(double millimeters) => NumberConverter.ctxw(UnitConversion.MillimetersToPixels(millimeters));

  public static double MillimetersToPixels(double millimeters) => millimeters * 96.0 / 25.4;

  public static double InchesToPixels(double inches) => inches * 96.0;

  public static double CentimetersToPoints(double centimeters) => centimeters * 28.34645669291339;

  public static double PointsToCentimeters(double points) => points / 28.34645669291339;

  public static double PicasToPoints(double picas) => picas * 12.0;

  /// <summary>
  /// For example, 50 gives 120.0; Per240ToFraction divides by 240 instead.
  /// </summary>
  public static int RoundedPercentOf240(int percent) => NumberConverter.ctxw((double) percent * 240.0 / 100.0);

  public static double PointsToPicas(double points) => points / 12.0;

  public static int PointsToHalfPoints(double points) => NumberConverter.ctxw(points * 2.0);

  public static double HalfPointsToPoints(int halfPoints) => (double) halfPoints / 2.0;

  public static int PointsToEighthPoints(double points) => NumberConverter.ctxw(points * 8.0);

  public static double EighthPointsToPoints(int eighthPoints) => (double) eighthPoints / 8.0;

  public static int ScaleByTwoAndHalf(int value) => NumberConverter.ctxw((double) value * 2.5);

  public static int PointsToTwentieths(double points) => NumberConverter.ctxw(points * 20.0);

  public static double TwentiethsToPoints(int twentieths) => (double) twentieths / 20.0;

  public static double TwentiethsToPoints(double twentieths) => twentieths / 20.0;

  public static double TwipsToMillimeters(int twips) => (double) twips / 56.69291338582678;

  public static double Per240ToFraction(int value) => (double) value / 240.0;

  /// <summary>
  /// Goes from twentieths to points, then to pixels at 96 dpi: 300 is 15 points and 20.0 pixels
  /// before ctxw.
  /// </summary>
  public static int TwentiethsToPixels(int twentieths) => UnitConversion.PointsToRoundedPixels(UnitConversion.TwentiethsToPoints((double) twentieths));

  public static int InchesToTwips(double inches) => NumberConverter.ctxw(inches * 1440.0);

  /// <summary>
  /// Uses 635 per twip, so 12700 gives 20.0 before ctxw.
  /// </summary>
  public static int EmuToTwips(int emu) => NumberConverter.ctxw((double) emu / 635.0);

  public static int TwipsToEmu(int twips) => NumberConverter.ctxw((double) twips * 635.0);

  public static int PointsToEmu(double points) => NumberConverter.ctxw(points * 12700.0);

  public static RectangleF PointsToEmuRect(RectangleF rect)
  {
    return RectangleF.FromLTRB((float) UnitConversion.PointsToEmu((double) rect.Left), (float) UnitConversion.PointsToEmu((double) rect.Top), (float) UnitConversion.PointsToEmu((double) rect.Right), (float) UnitConversion.PointsToEmu((double) rect.Bottom));
  }

  public static double EmuToPoints(int emu) => (double) emu / 12700.0;

  public static double EmuToPoints(double emu) => emu / 12700.0;

  /// <summary>
  /// The scaling has no offset, so converting width and height matches converting the edges.
  /// </summary>
  public static RectangleF EmuToPointsRect(RectangleF rect)
  {
    return new RectangleF((float) UnitConversion.EmuToPoints((double) rect.Left), (float) UnitConversion.EmuToPoints((double) rect.Top), (float) UnitConversion.EmuToPoints((double) rect.Width), (float) UnitConversion.EmuToPoints((double) rect.Height));
  }

  /// <summary>
  /// One pixel at 96 dpi is 0.75 points, which is 9525. The result is integral because PointsToEmu
  /// returns int.
  /// </summary>
  public static double PixelsToEmu(int pixels) => UnitConversion.PointsToEmu(UnitConversion.PixelsToPoints((double) pixels));

  public static double PixelsToEmuAtDpi(int pixels, double dpi) => UnitConversion.PointsToEmu(UnitConversion.PixelsToPointsAtDpi((double) pixels, dpi));

  /// <summary>
  /// Each edge is cast to int, truncating toward zero, so fractional pixels are dropped before
  /// conversion.
  /// </summary>
  public static RectangleF PixelsToEmuRectAtDpi(RectangleF rect, double dpi)
  {
    return RectangleF.FromLTRB((float) UnitConversion.PixelsToEmuAtDpi((int) rect.Left, dpi), (float) UnitConversion.PixelsToEmuAtDpi((int) rect.Top, dpi), (float) UnitConversion.PixelsToEmuAtDpi((int) rect.Right, dpi), (float) UnitConversion.PixelsToEmuAtDpi((int) rect.Bottom, dpi));
  }

  /// <summary>
  /// Position and size are truncated to whole pixels before the 96 dpi conversion.
  /// </summary>
  public static RectangleF RoundRectToEmu(RectangleF rect)
  {
    return new RectangleF((float) UnitConversion.PixelsToEmu((int) rect.Left), (float) UnitConversion.PixelsToEmu((int) rect.Top), (float) UnitConversion.PixelsToEmu((int) rect.Width), (float) UnitConversion.PixelsToEmu((int) rect.Height));
  }

  /// <summary>
  /// Uses 914400 per inch, which is 12700 per point times 72.
  /// </summary>
  public static double EmuToInches(int emu) => (double) emu / 914400.0;

  /// <summary>
  /// 9525 is 0.75 points, which is 1 pixel at 96 dpi.
  /// </summary>
  public static float EmuToPixels(int emu) => (float) UnitConversion.PointsToPixels((double) emu / 12700.0);

  public static RectangleF EmuToPixelsRect(RectangleF rect)
  {
    return RectangleF.FromLTRB((float) UnitConversion.EmuToPixels((int) rect.Left), (float) UnitConversion.EmuToPixels((int) rect.Top), (float) UnitConversion.EmuToPixels((int) rect.Right), (float) UnitConversion.EmuToPixels((int) rect.Bottom));
  }

  public static double ArcUnitsToDegrees(int value) => (double) value / 36000.00000000001;

  public static int ScaledRoundedTo72000(double value, double scale) => NumberConverter.ctxw(scale * value / 72000.0);

  /// <summary>
  /// Computes 96 * value / 72000, so 750 gives 1.0 before ctxw.
  /// </summary>
  public static int RoundedScaleAt96Dpi(int value) => UnitConversion.ScaledRoundedTo72000((double) value, 96.0);

  public static int ToRoundedThousandths(double value) => NumberConverter.ctxw(value * 1000.0);

  public static float ThousandthsToFloat(int value) => (float) value / 1000f;

  public static int ScaleUp50(int value) => value * 50;

  /// <summary>
  /// Integer division truncates toward zero, so 149 gives 2 and -149 gives -2. ScaleUp50 restores
  /// only multiples of 50.
  /// </summary>
  public static int ScaleDown50(int value) => value / 50;

  public static int PointsToFiveHundredths(double points) => NumberConverter.ctxw(points * 500.0);

  public static float FiveHundredthsToFloat(int value) => (float) value / 500f;

  /// <summary>
  /// Divides each field by 1000, so 1500 becomes 1.5; ToIntRectangle multiplies back.
  /// </summary>
  public static RectangleF ToFloatRectangle(Rectangle rect)
  {
    return new RectangleF(UnitConversion.ThousandthsToFloat(rect.X), UnitConversion.ThousandthsToFloat(rect.Y), UnitConversion.ThousandthsToFloat(rect.Width), UnitConversion.ThousandthsToFloat(rect.Height));
  }

  public static PointF ToFloatPoint(Point point) => new PointF(UnitConversion.ThousandthsToFloat(point.X), UnitConversion.ThousandthsToFloat(point.Y));

  public static SizeF ToFloatSize(Size size) => new SizeF(UnitConversion.ThousandthsToFloat(size.Width), UnitConversion.ThousandthsToFloat(size.Height));

  public static Rectangle ToIntRectangle(RectangleF rect)
  {
    return new Rectangle(UnitConversion.ToRoundedThousandths((double) rect.X), UnitConversion.ToRoundedThousandths((double) rect.Y), UnitConversion.ToRoundedThousandths((double) rect.Width), UnitConversion.ToRoundedThousandths((double) rect.Height));
  }

  public static Point ToIntPoint(PointF point) => new Point(UnitConversion.ToRoundedThousandths((double) point.X), UnitConversion.ToRoundedThousandths((double) point.Y));

  /// <summary>
  /// 12000 becomes 12 after dividing by 1000, then 1 after dividing by 12.
  /// </summary>
  public static float ThousandthsToPicas(int value) => (float) value / 1000f / 12f;

  /// <summary>
  /// In 16.16 fixed point, 65536 is 1.0 and 98304 is 1.5.
  /// </summary>
  public static double FixedPointToDouble(int value) => (double) value / 65536.0;

  /// <summary>
  /// 32767.99998474121 is about 32767 + 65535/65536. Times 65536, it is about int.MaxValue, and
  /// -32768 gives int.MinValue, so the clamped product stays in int range.
  /// </summary>
  public static int DoubleToFixedPoint(double value)
  {
    if (value > 32767.99998474121)
      value = 32767.99998474121;
    else if (value < -32768.0)
      value = -32768.0;
    return NumberConverter.ctxw(value * 65536.0);
  }

  /// <summary>
  /// Uses 60000 units per degree, so 5400000 is 90 degrees before AngleConversion.ToRadians.
  /// </summary>
  public static double SixtyThousandthsToRadians(double value) => AngleConversion.ToRadians(value / 60000.0);

  public static double RadiansToSixtyThousandths(double radians) => AngleConversion.ToDegrees(radians) * 60000.0;

  public static double DegreesToSixtyThousandths(double degrees) => degrees * 60000.0;

  public static double SixtyThousandthsToDegrees(double value) => value / 60000.0;
}
