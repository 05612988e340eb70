/*
 * Draws a vra source through a vra mask at a location and size.
 */
using System.Drawing;

internal interface IImageDrawer
{
    void DrawImage(vra source, vra mask, reo options, PointF location, SizeF size);
}
