/*
 * Converts between System.Drawing.Color and the stored ArgbColor through their packed ARGB
 * integer, and maps an empty stored color to Color.Empty.
 */
using System.Drawing;
internal sealed class ColorConverter
{
    private ColorConverter()
    {
    }

    internal static Color ToSystemColor(ArgbColor color)
    {
        if (!color.IsEmpty())
        {
            return Color.FromArgb(color.ToArgb());
        }

        return Color.Empty;
    }

    internal static ArgbColor ToStoredColor(Color color)
    {
        return new ArgbColor(color.ToArgb());
    }
}
