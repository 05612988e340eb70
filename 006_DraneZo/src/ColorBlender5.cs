/*
 * Composites a foreground colour over a background by its alpha and returns a fully opaque colour.
 */
using System;
using System.Drawing;

internal static class ColorBlender5
{
    public static Color Blend(Color foreground, Color background)
    {
        // For example, alpha 51 gives 0.2, so a red of 255 over 0 blends to 51.
        double alpha = foreground.A / 255d;
        double rest = 1d - alpha;
        int red = (int)Math.Round(foreground.R * alpha + background.R * rest);
        int green = (int)Math.Round(foreground.G * alpha + background.G * rest);
        int blue = (int)Math.Round(foreground.B * alpha + background.B * rest);
        return Color.FromArgb(255, red, green, blue);
    }
}
