/*
 * Gradient stop that defaults to offset 1 and a transparent color.
 */
using System.Drawing;

internal sealed class GradientStop2
{
	internal float offset = 1f;

	internal Color color = Color.Transparent;
}
