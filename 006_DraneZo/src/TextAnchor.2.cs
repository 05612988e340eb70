/*
 * Pairs a PointF position with a text string; Position starts at 0,0 and Text at null.
 */
using System.Drawing;

internal sealed class TextAnchor
{
    public PointF Position;

    public string Text;
}
