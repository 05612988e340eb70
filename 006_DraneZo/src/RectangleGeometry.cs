/*
 * Computes the midpoint of a RectangleF. For example, X = 10 with Width = 4 gives a center X of
 * 12, and Y works the same way with Height.
 */
using System.Drawing;

    internal static class RectangleGeometry
    {
        public static PointF GetCenter(RectangleF value)
        {
            return new PointF(
                value.X+(value.Width/2.0f),
                value.Y+(value.Height/2.0f));
        }
    }
