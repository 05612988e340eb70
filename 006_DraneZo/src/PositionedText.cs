/*
 * Pairs a string with a PointF position, both held as public mutable fields.
 */
using System.Drawing;

internal sealed class PositionedText
{
    public PointF Position;
    public string Text;
}
