/*
 * Reports whether clipping is active and exposes the clip bounds as a floating-point rectangle.
 */
using System.Drawing;

internal interface IClippable
{
    bool IsClipped();
    System.Drawing.RectangleF GetClipBounds();
}
