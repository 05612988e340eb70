/*
 * Holds line formatting values with defaults: visible, transparent color, -1 for style, cap and
 * miter limit, an empty dash pattern, and 1 for gradient scales and offsets.
 */
using System.Drawing;

internal sealed class LineFormatSettings
{
	internal float Weight;

	internal Color LineColor = Color.Transparent;

	internal bool IsVisible = true;

	internal int StyleIndex = -1;

	internal int CapIndex = -1;

	internal float[] DashPattern = new float[0];

	internal float MiterLimit = -1f;

	internal float GradientScaleX = 1f;

	internal float GradientScaleY = 1f;

	internal float GradientOffsetX = 1f;

	internal float GradientOffsetY = 1f;
}
