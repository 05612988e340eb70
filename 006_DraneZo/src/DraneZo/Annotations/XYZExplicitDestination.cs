using DraneZo;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents the 'XYZ' type explicit destination.
    /// </summary>
    public sealed partial class XYZExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Left coordinate of this destination.
        /// </summary>
        public double Left
        {
            // Entries 2, 3 and 4 of the destination array hold left, top and zoom, in that order.
            get { return GetNumber(2); }
        }

        /// <summary>
        /// Top coordinate of this destination.
        /// </summary>
        public double Top
        {
            get { return GetNumber(3); }
        }

        /// <summary>
        /// Zoom factor of this destination.
        /// </summary>
        public double Zoom
        {
            get { return GetNumber(4); }
        }

        private static Point TransformPointForRotation(Page page, Point point)
        {
            Rectangle pageRect;

            // With no rotation the point is returned unchanged.
            if (page.Rotate != 0)
            {
                Matrix rotation = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
                // The page box is rotated with the same matrix as the point, so the shift below
                // uses the rotated box's lower left corner.
                Rectangle rotatedRect = rotation.Transform(page.GetPageRect(true));
                pageRect = rotatedRect;
                // Shift the translation so the rotated page box's lower left corner lands at the
                // origin; without it a rotated point can come out negative or off the page.
                rotation.E = rotation.E - pageRect.LLX;
                rotation.F = rotation.F - pageRect.LLY;
                Point transformed = rotation.Transform(point);
                point = transformed;
            }
            return point;
        }
        /// <summary>
        /// Create a new instance of 'XYZ' type explicit destination.
        /// </summary>
        /// <param name="left">New left coordinate.</param>
        /// <param name="top">New top coordinate.</param>
        /// <param name="zoom">New zoom coordinate.</param>
        public static XYZExplicitDestination CreateDestination(Page page, double left, double top, double zoom, bool considerRotation)
        {
            Point pathpoint = new Point(left, top);

            if (considerRotation == true)
            {
                pathpoint = TransformPointForRotation(page, pathpoint);
            }

            return new XYZExplicitDestination(page, pathpoint.X, pathpoint.Y, zoom);
        }

        /// <summary>
        /// Create a new instance of 'XYZ' type explicit destination. Destination indicates the upper left corner of the page. Coordinates are ignoring page paddings.
        /// </summary>
        /// <param name="zoom">New zoom coordinate.</param>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
        {
            Rectangle cropMediaBox = page.GetPageRect(true);
            // Top is the box height because PDF y grows upward, so y equal to the height is the
            // top edge before any rotation.
            return CreateDestination(page, 0, cropMediaBox.Height, zoom, true);
        }

        /// <summary>
        /// Create a new instance of 'XYZ' type explicit destination. Destination indicates the upper left corner of the page. Zoom level is 0. Coordinates are ignoring page paddings.
        /// </summary>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
        {
            // Passes a zoom of 0, which the summary gives as the zoom level for this overload.
            return CreateDestinationToUpperLeftCorner(page, 0);
        }
    }
}
