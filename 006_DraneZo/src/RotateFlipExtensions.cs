/*
 * Converts between NativeRotateFlip and System.Drawing.RotateFlipType, returning the input value
 * as is in both directions.
 */
using System.Drawing;
static class RotateFlipExtensions
{
    internal static System.Drawing.RotateFlipType ToRotateFlipType(this NativeRotateFlip a)
    {
        return a;
    }

    internal static NativeRotateFlip FromRotateFlipType(this System.Drawing.RotateFlipType a)
    {
        return a;
    }
}
