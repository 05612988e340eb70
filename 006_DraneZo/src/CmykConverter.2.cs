/// <summary>
/// Converts CMYK inputs on a 0–255 scale into an opaque RGB Color, computing each channel as
/// 255·(1−C)(1−K).
/// </summary>
internal static class CmykConverter
{
    public static System.Drawing.Color FromCmyk(int cyan, int magenta, int yellow, int black)
    {
        double c = cyan / 255d;
        double m = magenta / 255d;
        double y = yellow / 255d;
        double k = black / 255d;

        double red = c * (1d - k) + k;
        double green = m * (1d - k) + k;
        double blue = y * (1d - k) + k;

        // Adding 0.5 before the int cast rounds to nearest; for example, cyan 0 and black 0 give
        // red 255.
        red = (1d - red) * 255d + 0.5;
        green = (1d - green) * 255d + 0.5;
        blue = (1d - blue) * 255d + 0.5;

        return System.Drawing.Color.FromArgb((int)red, (int)green, (int)blue);
    }
}
