/*
 * Pairs a text string with a floating-point PointF position.
 */
using System.Drawing;

#pragma warning disable 1591

namespace DraneZo;

internal sealed class TextPlacement
{
    public PointF Position;

    public string Text;
}
