/*
 * Plain holder pairing an outline path with fill and stroke flags.
 */
using System.Drawing.Drawing2D;

internal sealed class ShapeOutline
{
    internal GraphicsPath outline;
    internal bool isFilled;
    internal bool isStroked;
}
