using System.Drawing;
using System.Drawing.Drawing2D;

namespace PDFConverter.Properties
{
    /// <summary>
    /// The button images of the forms, drawn as plain 16x16 glyphs.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Glyph(Color color, params Point[][] strokes)
        {
            var bmp = new Bitmap(16, 16);
            using (var g = Graphics.FromImage(bmp))
            using (var pen = new Pen(color, 2))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (Point[] stroke in strokes)
                    g.DrawLines(pen, stroke);
            }
            return bmp;
        }

        private static Point[] P(params int[] xy)
        {
            var points = new Point[xy.Length / 2];
            for (int i = 0; i < points.Length; i++)
                points[i] = new Point(xy[2 * i], xy[2 * i + 1]);
            return points;
        }

        internal static Bitmap open_folder { get { return Glyph(Color.Goldenrod, P(1, 13, 1, 3, 6, 3, 8, 5, 14, 5, 14, 13, 1, 13)); } }
        internal static Bitmap add_folder { get { return Glyph(Color.Goldenrod, P(1, 13, 1, 3, 6, 3, 8, 5, 14, 5, 14, 13, 1, 13), P(8, 7, 8, 12), P(5, 9, 11, 9)); } }
        internal static Bitmap add_file { get { return Glyph(Color.SteelBlue, P(3, 1, 10, 1, 13, 4, 13, 14, 3, 14, 3, 1), P(8, 5, 8, 11), P(5, 8, 11, 8)); } }
        internal static Bitmap clean { get { return Glyph(Color.Firebrick, P(3, 3, 13, 13), P(13, 3, 3, 13)); } }
        internal static Bitmap run { get { return Glyph(Color.ForestGreen, P(4, 2, 13, 8, 4, 14, 4, 2)); } }
        internal static Bitmap up { get { return Glyph(Color.DimGray, P(3, 10, 8, 5, 13, 10)); } }
        internal static Bitmap down { get { return Glyph(Color.DimGray, P(3, 6, 8, 11, 13, 6)); } }
        internal static Bitmap top { get { return Glyph(Color.DimGray, P(3, 2, 13, 2), P(3, 11, 8, 6, 13, 11)); } }
        internal static Bitmap bottom { get { return Glyph(Color.DimGray, P(3, 14, 13, 14), P(3, 5, 8, 10, 13, 5)); } }
        internal static Bitmap menu { get { return Glyph(Color.DimGray, P(2, 4, 14, 4), P(2, 8, 14, 8), P(2, 12, 14, 12)); } }
        internal static Bitmap reward { get { return Glyph(Color.Crimson, P(8, 14, 2, 7, 2, 4, 5, 2, 8, 5, 11, 2, 14, 4, 14, 7, 8, 14)); } }
    }
}
