/*
 * Converts CSS lengths to points. Font-relative units resolve against a given font size, and
 * pixels against the horizontal DPI of a 1×1 Bitmap's Graphics.
 */
using System.Drawing;

internal static class UnitConverter4
{
    /// <summary>
    /// Read once, when the type is first used, and kept afterwards.
    /// </summary>
    private static float dpi = ReadDpi();

    private static float ReadDpi()
    {
        using (Bitmap bitmap = new Bitmap(1, 1))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            return graphics.DpiX;
        }
    }

    public static float ToPoints(CssLength4 length, float fontSize)
    {
        // An inherited length returns the font size itself, whatever its value or unit.
        if (length.GetInherit())
        {
            return fontSize;
        }
        switch (length.GetUnit())
        {
        case LengthUnit.Points:
            return length.GetValue();
        case LengthUnit.Ems:
            return length.GetValue() * fontSize;
        case LengthUnit.Exs:
            // An ex counts as half the font size, so 4ex at 12pt gives 24.
            return length.GetValue() * fontSize / 2f;
        case LengthUnit.Percents:
            return fontSize * (length.GetValue() / 100f);
        case LengthUnit.Pixels:
            // At 96 DPI, 12 pixels give 12 × 72 / 96 = 9 points.
            return length.GetValue() * 72f / dpi;
        case LengthUnit.Inches:
            return length.GetValue() * 72f;
        case LengthUnit.Centimeters:
            return (float)((double)length.GetValue() * 28.3464567);
        case LengthUnit.Millimeters:
            return (float)((double)length.GetValue() * 2.83464567);
        case LengthUnit.Picas:
            return length.GetValue() * 12f;
        default:
            return length.GetValue();
        }
    }

    public static float ToPointsDefault(CssLength4 length)
    {
        // Uses 12pt as the font size, so 2em becomes 24 points.
        return ToPoints(length, 12f);
    }
}
