/*
 * Composites a foreground colour over a background, weighting each channel by the foreground's
 * alpha, and returns an opaque colour.
 */
using System;
using System.Drawing;

internal static class ColorBlender2
{
    public static Color Blend(Color foreground, Color background)
    {
        // For example, alpha 128 gives about 0.502, so red 255 over red 0 rounds to 128.
        double alpha = (double)(int)foreground.A / 255.0;
        double inverse = 1.0 - alpha;
        int red = (int)Math.Round((double)(int)foreground.R * alpha + (double)(int)background.R * inverse);
        int green = (int)Math.Round((double)(int)foreground.G * alpha + (double)(int)background.G * inverse);
        int blue = (int)Math.Round((double)(int)foreground.B * alpha + (double)(int)background.B * inverse);
        return Color.FromArgb(255, red, green, blue);
    }
}
