namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents description of specific destination.
    /// </summary>
    public sealed partial class XYZExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets left boundary of specified rectangle.
        /// </summary>
        public double Left => GetNumber(2);

        /// <summary>
        /// Gets upper boundary of specitied rectangle.
        /// </summary>
        public double Top => GetNumber(3);
        /// <summary>
        /// Gets zoom value, associated with destination.
        /// </summary>
        public double Zoom => GetNumber(4);

        /// <summary>
        /// Converts the point, according to the page rotation.
        /// </summary>
        /// <returns>Converted point.</returns>
        /// <param name="page">Page, which rotation needs to be considered.</param>
        /// <param name="point">Point to be converted.</param>
        private static Point ConvertPoint(Page page, Point point)
        {
            // An unrotated page returns the point unchanged.
            if (page.Rotate != 0)
            {
                Matrix matrix = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
                Rectangle rectangle = matrix.Transform(page.GetPageRect(considerRotation: true));
                // Moves the rotated page's lower-left corner to the origin, so converted points
                // are measured from the page's own corner rather than from a shifted origin.
                matrix.E -= rectangle.LLX;
                matrix.F -= rectangle.LLY;
                Point value = matrix.Transform(point);
                point = value;
            }
            return point;
        }

        /// <summary>
        /// Creates destination for specified page.
        /// </summary>
        /// <returns>created destination.</returns>
        /// <param name="page">Page to create destination for.</param>
        /// <param name="left">Left boundary of exlicitly specified rectangle.</param>
        /// <param name="top">Top boundary of explicitly specified rectangle.</param>
        /// <param name="zoom">Zoom associated with desination.</param>
        /// <param name="considerRotation">Indicates whether the specified coordinates correspond to the page rotation.</param>
        public static XYZExplicitDestination CreateDestination(Page page, double left, double top, double zoom, bool considerRotation)
        {
            Point point = new Point(left, top);
            // When false, left and top are stored exactly as given.
            if (considerRotation)
            {
                point = ConvertPoint(page, point);
            }
            return new XYZExplicitDestination(page, point.X, point.Y, zoom);
        }

        /// <summary>
        /// Creates destination for specified page and for upper corner of visible media box.
        /// </summary>
        /// <returns>Created destination.</returns>
        /// <param name="page">Page to create destination for.</param>
        /// <param name="zoom">Zoom associated with desination.</param>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
        {
            // The rotated page rectangle is used, so the top is the height as the page is
            // displayed. On a 612×792 page rotated 90°, that height is 612.
            Rectangle pageRect = page.GetPageRect(considerRotation: true);
            return CreateDestination(page, 0.0, pageRect.Height, zoom, considerRotation: true);
        }

        /// <summary>
        /// Creates destination for specified page and for upper corner of visible media box.
        /// </summary>
        /// <returns>Created destination.</returns>
        /// <param name="page">Page to create destination for.</param>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
        {
            // Uses zoom 0.
            return CreateDestinationToUpperLeftCorner(page, 0.0);
        }
    }
}
