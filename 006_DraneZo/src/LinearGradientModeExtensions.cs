/*
 * Converts a GradientDirection to LinearGradientMode by casting its numeric value, so the result
 * is correct only as far as the two enums' numbers line up.
 */
using System.Drawing.Drawing2D;

internal static class LinearGradientModeExtensions
{
	internal static LinearGradientMode ToLinearGradientMode(this GradientDirection value)
	{
		return (LinearGradientMode)value;
	}
}
