/*
 * Creates destinations that point to a position on a page together with a zoom value, mapping the
 * caller's coordinates through the page rotation when asked.
 */
namespace DraneZo.Annotations
{
    public sealed partial class XYZExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Left, Top and Zoom read the numeric items at positions 2, 3 and 4 of the destination.
        /// </summary>
        public double Left => GetNumber(2);

        public double Top => GetNumber(3);

        public double Zoom => GetNumber(4);

        /// <summary>
        /// Leaves points on unrotated pages unchanged. Otherwise it rotates the point and then
        /// shifts it by the rotated page rectangle's lower-left corner, so that the rotated page
        /// begins at the origin.
        /// </summary>
        private static Point RotatePoint(Page page, Point point)
        {
            if (page.Rotate != 0)
            {
                Matrix matrix = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
                Rectangle r = matrix.Transform(page.GetPageRect(true));
                matrix.E = matrix.E - r.LowerLeftX;
                matrix.F = matrix.F - r.LowerLeftY;
                point = matrix.Transform(point);
            }
            return point;
        }

        public static XYZExplicitDestination CreateDestination(Page page, double left, double top, double zoom, bool considerRotation)
        {
            Point point = new Point(left, top);
            if (considerRotation)
            {
                point = RotatePoint(page, point);
            }
            return new XYZExplicitDestination(page, point.X, point.Y, zoom);
        }

        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
        {
            Rectangle pageRect = page.GetPageRect(true);
            // The upper-left corner is given as left 0 and top equal to the page height, and
            // rotation is always applied.
            return CreateDestination(page, 0.0, pageRect.Height, zoom, considerRotation: true);
        }

        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
        {
            // Passes zoom 0 to the overload that takes a zoom.
            return CreateDestinationToUpperLeftCorner(page, 0.0);
        }

        public override string ToString()
        {
            // Uses the invariant culture, so the numbers are formatted the same way under any
            // current culture.
            return string.Format(invariantCulture, StringTable5.Lookup(-844177009), new object[4] { base.PageNumber, Left, Top, Zoom });
        }
    }
}
