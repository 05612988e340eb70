/*
 * Mutable pair of a text string and the position where it is drawn.
 */
using System.Drawing;

internal sealed class PositionedText
{
    public PointF Position;

    public string Text;
}
