/*
 * A mutable pair of a PointF position and a text string.
 */
using System.Drawing;

internal sealed class PositionedLabel
{
    public PointF Position;
    public string Text;
}
