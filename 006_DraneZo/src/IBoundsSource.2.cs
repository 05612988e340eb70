/*
 * Pairs a presence test, HasBounds, with GetBounds, which returns a RectangleF value.
 */
using System.Drawing;

internal interface IBoundsSource
{
    bool HasBounds();
    RectangleF GetBounds();
}
