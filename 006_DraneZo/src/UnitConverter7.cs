/*
 * Converts between inches, pixels at a fixed 96 per inch, and centimetres at 2.54 per inch; for
 * example, 2 inches is 192 pixels and 5.08 cm is 2 inches.
 */
#nullable disable

internal static class UnitConverter7
{
    private static readonly float Dpi = 96f;

    public static float InchesToPixels(float a)
    {
        return Dpi * a;
    }

    public static float PixelsToInches(float a)
    {
        return a / Dpi;
    }

    public static float CentimetersToInches(float a)
    {
        return a / 2.54f;
    }

    public static float InchesToCentimeters(float a)
    {
        return a * 2.54f;
    }
}
