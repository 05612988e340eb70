/*
 * Pairs a text string with a floating-point location.
 */
using System.Drawing;

internal sealed class GlyphPosition2
{
	public PointF Location;

	public string Text;
}
