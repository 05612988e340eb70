/*
 * Mutable pair of a text string and its PointF location, held in public fields.
 */
using System.Drawing;

sealed class LabelInfo
{
	public PointF Location;

	public string Text;
}
