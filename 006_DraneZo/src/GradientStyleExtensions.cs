/*
 * Converts a GradientModeValue to LinearGradientMode through an implicit conversion.
 */
using System.Drawing.Drawing2D;

internal static class GradientStyleExtensions
{
    internal static LinearGradientMode ToLinearGradientMode(this GradientModeValue value)
    {
        LinearGradientMode mode = value;
        return mode;
    }
}
