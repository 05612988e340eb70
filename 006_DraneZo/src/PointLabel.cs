/*
 * Pairs a PointF position with a text string, both as public fields.
 */
using System.Drawing;

internal sealed class PointLabel
{
    public PointF Position;

    public string Text;
}
