/*
 * Mutable pair of a PointF position and a string of text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class LabelInfo
{
	public PointF Position;

	public string Text;
}
