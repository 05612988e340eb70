/*
 * Converts between LineCapStyle and System.Drawing's LineCap by plain assignment, relying on
 * implicit conversions between the two types.
 */
using LineCap = System.Drawing.Drawing2D.LineCap;

internal static class LineCapExtensions
{
        internal static LineCap ToNativeLineCap(this LineCapStyle which)
        {
            LineCap Co = which;
            return Co;
        }

        internal static LineCapStyle FromNativeLineCap(this LineCap which)
        {
            LineCapStyle Co = which;
            return Co;
        }
}
